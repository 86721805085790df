/*
 * Prepares OCR text by turning each control character into a space, trimming, and then deleting
 * every character listed in the regular-expression class, including the dollar sign. A null input
 * or any failure gives an empty string.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace OPI
{
    /// <summary>
    /// Utils for OCR
    /// </summary>
    public static class OCRUtils
    {
        /// <summary>
        /// clean the OCR (before sending the data to the DMS)
        /// </summary>
        /// <param name="OCR">the OCR</param>
        /// <returns></returns>
        public static string CleanOCR(string OCR)
        {
            string result = "";
            try
            {
                //Remove special chars from result OCR
                StringBuilder str = new StringBuilder();
                string s = OCR;

                // Leading and trailing control characters disappear because they become spaces
                // before Trim.
                for (int i = 0; i < s.Length; i++)
                {
                    // Replacing instead of dropping keeps words apart: "a\r\nb" becomes "a  b",
                    // and the two spaces are not collapsed.
                    if (!Char.IsControl(s, i))
                        str.Append(s[i]);
                    else
                        str.Append(' ');
                }

                //Remove specials chars
                result = Regex.Replace(str.ToString().Trim(), @"[�\$]", "");

            }
            catch (Exception ex)
            {
                // A null OCR fails at s.Length and ends here.
                LogFileManager.Error("", typeof(OCRUtils), ex);
                result = "";
            }
            return result;
        }
    }
}
