namespace GenericSql
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A .NET data provider: the assembly and the class names of its connection, data adapter and
    /// command builder, under a simple name. Read from the Talvotix.DataAccess.Providers section
    /// as a Provider element with these attributes.
    /// </summary>
    [Serializable]
    [XmlRoot("Provider")]
    public class Provider
    {
        [XmlAttribute("assemblyName")]
        public string AssemblyName { get; set; }

        [XmlAttribute("connectionClassName")]
        public string ConnectionClassName { get; set; }

        [XmlAttribute("adapterClassName")]
        public string AdapterClassName { get; set; }

        [XmlAttribute("commandBuilderClassName")]
        public string CommandBuilderClassName { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        public Provider()
        {
        }

        public Provider(string assemblyName, string connectionClassName, string adapterClassName, string commandBuilderClassName, string name)
        {
            AssemblyName = assemblyName;
            ConnectionClassName = connectionClassName;
            AdapterClassName = adapterClassName;
            CommandBuilderClassName = commandBuilderClassName;
            Name = name;
        }

        public override string ToString()
        {
            return Name + " (" + ConnectionClassName + ", " + AssemblyName + ")";
        }
    }
}
