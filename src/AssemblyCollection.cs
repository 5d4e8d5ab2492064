using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;



namespace AssemblyManagerConsole
{
    /// <summary>
    /// This class holds all the assemblies that are to be processed
    /// </summary>
    public class AssemblyCollection
    {
        /// <summary>
        /// Holds the Assembly Informations
        /// </summary>
        public List<AssemblyInfo> Assembly;

        /// <summary>
        /// Explicit constructor that will intialize the List
        /// </summary>
        public AssemblyCollection()
        {
            // Application.arguments must be set before this runs. Otherwise the failure is logged
            // and the list stays empty.
            this.Assembly = this.GetFrameworkAssemblies();
        }

        /// <summary>
        /// For getting assenblies from xml
        /// </summary>
        public List<AssemblyInfo> GetFrameworkAssemblies()
        {
            // On any failure the entries read so far are returned, never null.
            List<AssemblyInfo> nAssemblies = new List<AssemblyInfo>();
            string name = string.Empty;
            string framework20 = string.Empty;
            string framework35 = string.Empty;
            string framework40 = string.Empty;
            string framework45 = string.Empty;
            bool bFramework20 = false;
            bool bFramework35 = false;
            bool bFramework40 = false;
            bool bFramework45 = false;
            XmlDocument assemblyDocument = new XmlDocument();
            try
            {
                string patchId = Application.arguments.Patch;
                // Any PatchId switch, even one with an empty value, selects the patch file. With
                // "/PatchId:123" the path is StudioPath() + "Backup
                // Assemblies\Patch\123\PatchAssemblies.xml". Because the parts are joined by plain
                // concatenation, StudioPath() has to end in a separator. Without the switch,
                // Assemblies.xml is read from the working directory.
                if (patchId != null)
                {
                    assemblyDocument.Load(EssentialStudios.StudioPath() + @"Backup Assemblies\Patch\" + patchId + @"\PatchAssemblies.xml");
                }
                else
                {
                    assemblyDocument.Load("Assemblies.xml");
                }

                if (assemblyDocument != null)
                {
                    // Every Assemblies element at any depth is used, and each of its children
                    // becomes one entry in document order.
                    XmlNodeList NodeCollection = assemblyDocument.SelectNodes("//Assemblies");
                    
                    foreach (XmlNode Node in NodeCollection)
                    {
                        
                        foreach (XmlNode chNode in Node.ChildNodes)
                        {
                            // The first Read positions the reader on the child element itself, so
                            // GetAttribute reads that element's attributes. A missing attribute
                            // gives null.
                            XmlNodeReader chReader = new XmlNodeReader(chNode);
                            chReader.Read();
                            name = chReader.GetAttribute("Name");
                            framework20 = chReader.GetAttribute("Framework20");
                            framework35 = chReader.GetAttribute("Framework35");
                            framework40 = chReader.GetAttribute("Framework40");
                            framework45 = chReader.GetAttribute("Framework45");
                            chReader.Close();
                            // Only the exact lowercase text "true" sets a flag. "True", "1" or a
                            // missing attribute all count as false.
                            if (framework20 == "true") bFramework20 = true;
                            else bFramework20 = false;

                            if (framework35 == "true") bFramework35 = true;
                            else bFramework35 = false;

                            if (framework40 == "true") bFramework40 = true;
                            else bFramework40 = false;

                            if (framework45 == "true") bFramework45 = true;
                            else bFramework45 = false;


                            // Name is null if the element has no Name attribute.
                            nAssemblies.Add(new AssemblyInfo(name, bFramework20, bFramework35, bFramework40, bFramework45));
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                // Same logging as argument parsing. The flag tells the caller that the list may be
                // incomplete.
                Console.WriteLine(ex.ToString());
                if (File.Exists("AssemblyManager.log"))
                {
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                }
                else
                {
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));

                }
                Application.IsException = true;
            }
            return nAssemblies;
        }

        /// <summary>
        /// One entry from the XML: an assembly name plus which framework builds of it exist.
        /// </summary>
        public class AssemblyInfo
        {
            /// <summary>
            /// Item-1 : Name of the Asssembly to process
            /// </summary>
            public string Name { get; set; }
            
            /// <summary>
            /// Item-2 : Whether it has framework 2.0 Assembly
            /// </summary>
            public bool Framework20 { get; set; }
            
            /// <summary>
            /// Item-3 : Whether it has framework 3.5 Assembly
            /// </summary>
            public bool Framework35 { get; set; }
            
            /// <summary>
            /// Item-4 : Whether it has framework 4.0 Assembly
            /// </summary>
            public bool Framework40 { get; set; }
            
            /// <summary>
            /// Item-5 : Whether it has framework 4.5 Assembly
            /// </summary>
            public bool Framework45 { get; set; }

            /// <summary>
            /// Parameterized constructor that will intialize the properties
            /// </summary>
            public AssemblyInfo(string name, bool framework20, bool framework35, bool framework40, bool framework45)
            {
                try
                {
                    this.Name = name;
                    this.Framework20 = framework20;
                    this.Framework35 = framework35;
                    this.Framework40 = framework40;
                    this.Framework45 = framework45;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    if (File.Exists("AssemblyManager.log"))
                    {
                        File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                    }
                    else
                    {
                        File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));

                    }
                    Application.IsException = true;
                }
            }
        }

    }
}
