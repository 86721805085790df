/*
 * Helpers for index type names and index format strings, where a format is a run of parts such as
 * A(3), N(2), T(n) or D(...) joined by the separator characters _ - . and %. FormatParts uses
 * GetSeparator to cut a format into an ordered list of parts and separators. TypeOfPart and
 * PartLength then describe each piece of that list. The two conversion methods map the index type
 * enum to its lowercase stored name and back. Failures are logged through LogFileManager.Error and
 * answered with a default value instead of an exception.
 */
using System;
using System.Collections.Generic;
using DRADEZA;
using OPI;

namespace OBSPluginProcessingIndexManagerPro
{
    public static class Commons
    {   
        /// <summary>
        /// Static, so a single list is shared by every caller in the process; it is null until
        /// something assigns it.
        /// </summary>
        public static List<Index> ListIndex { get; set; }
        /// <summary>
        /// Convertion du TheIndexTypes en string
        /// </summary>
        /// <param name="indexType">TheIndexTypes</param>
        /// <returns>string correspondant au type d'index manipulé</returns>
        public static string  ConvertToTypeIndex(TheIndexTypes indexType)
        {
            try
            {
                // Any enum value outside the five named ones, for example a cast integer, falls to
                // the default and is stored as "text".
                switch (indexType)
                {
                    case TheIndexTypes.Date:
                        return "date" ;
                    case TheIndexTypes.Formated:
                        return "formated";
                    case TheIndexTypes.Number:
                        // Number is stored as "numeric", not "number"; ConvertFromTypeIndex maps
                        // "numeric" back, so all five values round-trip.
                        return "numeric";
                    case TheIndexTypes.Decimal:
                        return "decimal";
                    case TheIndexTypes.Text:
                        return "text";
                    default:
                        return "text";
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(Commons), e);
                return "text";
            }
        }
        /// <summary>
        /// convertion d'un string en TheIndexTypes
        /// </summary>
        /// <param name="indexType">Le string a convertir</param>
        /// <returns>Un TheIndexTypes correspondant au string</returns>
        public static TheIndexTypes ConvertFromTypeIndex(string indexType)
        {
            try
            {
                // ToLower makes the match case-insensitive, so "DATE" gives Date; a null string
                // throws here, and the catch logs it and returns Text.
                switch (indexType.ToLower())
                {
                    case "date":
                        return TheIndexTypes.Date;
                    case "formated":
                        return TheIndexTypes.Formated;
                    case "numeric":
                        return TheIndexTypes.Number;
                    case "decimal":
                        return TheIndexTypes.Decimal;
                    case "text":
                        return TheIndexTypes.Text;
                    default:
                        return TheIndexTypes.Text;
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(Commons), e);
                return TheIndexTypes.Text;
            }
        }
        /// <summary>
        /// Retourne les separateurs contenus dans un format donné.
        /// </summary>
        /// <param name="format">Format de l'index</param>
        public static Char[] GetSeparator(string format)
        {
            Char[] tSeparators = new Char[] { '_', '-', '.', '%' };
            string SepString = "";

            // Every occurrence is kept in order, duplicates included: "A(3)_N(2)-A(1)" gives ['_',
            // '-'].
            for (int i = 0; i < format.Length; i++)
            { 
                if (format[i].Equals(tSeparators[0]) || format[i].Equals(tSeparators[1]) || format[i].Equals(tSeparators[2]) || format[i].Equals(tSeparators[3]))
                {
                    SepString += format[i].ToString();
                }
                    
            }
            return SepString.ToCharArray();
        }
        /// <summary>
        /// Obtenir la liste des parties d'un format donné
        /// </summary>
        public static List<string> FormatParts(string format)
        {
            try
            {
                List<string> partsList = new List<string>();
                char[] tSeparators=GetSeparator(format);
                string s = "";
                for (int i = 0; i < tSeparators.Length; i++)
                {
                    s += tSeparators[i].ToString();
                }
                // The closing parenthesis is added as a split character so that each part ends at
                // its ')': "A(3)_N(2)" splits on "_)" into "A(3" and "N(2", and the empty piece
                // after the last ')' is dropped.
                s = s + ")";
                tSeparators = s.ToCharArray();
                string[] tablstemp = format.Split(tSeparators, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < tablstemp.Length; i++)
                {
                    // Restores the ')' removed by the split, then replaces that part in the format
                    // with a single space, so "A(3)_N(2)" shrinks to " _ " and each part takes one
                    // character.
                    partsList.Add(tablstemp[i] + ")" );
                    format = format.Replace(partsList[i], " ");
                }
                // In the shrunken format, list indexes line up with character positions. At i=0,
                // format[1] is '_', so it is inserted at index 1, giving ["A(3)", "_", "N(2)"].
                // Count grows with each insert, so the loop also visits the inserted entries.
                for (int i = 0; i < partsList.Count; i++)
                {
                    try
                    {
                        // The bounds check keeps format[i + 1] inside the string; the inner catch
                        // logs and moves on to the next index.
                        if (format.Length > 1 && i+1<format.Length )
                        {
                            if (format[i + 1] == '_' || format[i + 1] == '-' || format[i + 1] ==  '.' || format[i + 1] == '%')
                            {
                                partsList.Insert(i + 1, format[i + 1].ToString());
                            }
                        } 
                    }
                    catch(Exception e)
                    {
                        LogFileManager.Error("", typeof(Commons), e);
                    }
                }
                return partsList;
            }
            catch(Exception e)
            {
                LogFileManager.Error("", typeof(Commons), e);
                return new List<string>();
            }
        }
        /// <summary>
        /// Retourne le type de données d'un index.
        /// </summary>
        /// <param name="part">Part to analys</param>
        /// <returns>Type of the format parts representing an index</returns>
        public static string TypeOfPart(string part)
        {
            try
            {
                // For D, returns the text between "D(" and the last ')': "D(dd/MM)" gives "dd/MM".
                // An unknown first character gives an empty string, and an empty part throws, so
                // the catch returns "Texte".
                return (part[0] == 'A')
                ? "Texte"
                : (part[0] == 'N')
                    ? "Nombre"
                    : (part[0] == 'T')
                        ? "Texte et Nombre"
                        : (part[0] == 'D')
                            ? part.Substring(2, part.LastIndexOf(")") - 2)
                            : (part[0] == '_')
                                ? "Separator"
                                : (part[0] == '-')
                                    ? "Separator"
                                    : (part[0] == '.')
                                        ? "Separator"
                                        : (part[0] == '%')
                                            ? "Separator"
                                            : "";
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(Commons), e);
                return "Texte";
            }
        }
        /// <summary>
        /// Retourne la longueur de la partie de l'index
        /// </summary>
        /// <param name="part">Format d'une partie d'index</param>
        public static string PartLength(string part)
        {
            try
            {
                // "N(12)" split on both parentheses gives ["N", "12", ""], so the result is "12";
                // separators and date parts report "1".
                return (part[0] == 'A')
                    ? part.Split('(', ')')[1] : (part[0] == 'N')
                        ? part.Split('(', ')')[1] : (part[0] == 'T')
                            ? part.Split('(', ')')[1]
                            : "1";
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(Commons), e);
                return "1";
            }
        }
    }
}
