/*
 * Describes how an output folder or document name is built, as three strings stored as XML
 * attributes, and compares instances by value.
 */
using System.Xml.Serialization;

namespace DRADEZA
{
    /// <summary>
    /// Classe de liaison avec le naming des output
    /// </summary>
    public class Naming
    {
        [System.Xml.Serialization.XmlAttribute]
        public string Value;
        [System.Xml.Serialization.XmlAttribute]
        public string Separator;
        [System.Xml.Serialization.XmlAttribute]
        public string Format;

        public Naming()
        {
            Value = string.Empty;
            Separator = string.Empty;
            Format = string.Empty;
        }

        public Naming(string value, string separator, string format)
        {
            Value = value;
            Separator = separator;
            Format = format;
        }

        /// <summary>
        /// A null source leaves all three fields null, unlike the parameterless constructor, which
        /// sets them to empty strings.
        /// </summary>
        public Naming(Naming namingObj)
        {
            if (namingObj != null)
            {
                Value = namingObj.Value;
                Separator = namingObj.Separator;
                Format = namingObj.Format;

            }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The runtime type must be exactly Naming, so an instance of a derived type never
            // equals a Naming.
            if (obj.GetType() != typeof (Naming))
                return false;
            return Equals((Naming) obj);
        }

        public bool Equals(Naming other)
        {
            if (ReferenceEquals(null, other))
                return false;
            if (ReferenceEquals(this, other))
                return true;

            return Equals(other.Value, Value) && Equals(other.Separator, Separator) && Equals(other.Format, Format);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the three hashes with the factor 397, treating null as 0, so instances
                // equal under Equals get the same hash; with all three fields null the result is
                // 0.
                int result = (Value != null ? Value.GetHashCode() : 0);
                result = (result*397) ^ (Separator != null ? Separator.GetHashCode() : 0);
                result = (result*397) ^ (Format != null ? Format.GetHashCode() : 0);
                return result;
            }
        }
    }
}
