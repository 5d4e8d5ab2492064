/*
 * Parses /name:value command-line switches into a case-insensitive string dictionary and exposes
 * the known ones as properties. Parsing happens once, in the constructor. Every property goes
 * through ArgumentValue, which yields null for a switch that was never given.
 */
using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.IO;

namespace AssemblyManagerConsole
{
    public class Arguments
    {
        // Variables
        private StringDictionary argumentDic = new StringDictionary();
        // Regular Expression for getting arguments
        private Regex expression = new Regex(@"^/(?<name>\w+)(?::(?<value>.+))?$", RegexOptions.Compiled);

        /// <summary>
        /// Constructor to fetch the arguments for processing. 
        /// </summary>
        public Arguments(string[] args)
        {
            //Parser for the arguments.
            ArgumentParser(args);
        }
        /// <summary>
        /// Parse arguments from  input values.
        /// </summary>
        public void ArgumentParser(string[] args)
        {
            // StringDictionary stores keys in lower case, so switch names match whatever their
            // case. A repeated name makes Add throw, which stops parsing at that switch, logs the
            // error and sets Application.IsException.
            try
            {
                // Processing all the argument.
                foreach (string arg in args)
                {
                    // The pattern needs a leading slash and a word name, and the colon part is
                    // optional: "/framework:40,35" stores framework = "40,35", while "/name" alone
                    // stores an empty string.
                    Match match = expression.Match(arg);
                    // If argument was successfully processed
                    if (match.Success)
                    {
                        // Add an item to hash table
                        argumentDic.Add(match.Groups["name"].Value, match.Groups["value"].Value);
                    }
                }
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

        #region "Properties for retrieving important arguments"

        public string ESVersion
        {
            get
            {
                return ArgumentValue("version");
            }
        }
       
        public string CompileMode
        {
            get
            {
                return ArgumentValue("compilemode");
            }
        }
       
        public string Action
        {
            get
            {
                return ArgumentValue("action");
            }
        }
        
        public string Framework
        {
            get
            {
                return ArgumentValue("framework");
            }
        }
        
        public string Patch
        {
            get
            {
                // Looked up case-insensitively, so /patchid also matches.
                return ArgumentValue("PatchId");
            }
        }
        #endregion


        /// <summary>
        /// Returns the value of the specified argument.
        /// If the argument is not found returns null
        /// </summary>
        public string ArgumentValue(string argumentName)
        {
            // The indexer gives null for a name never supplied and an empty string for a switch
            // given without a value.
            string argumentValue = argumentDic[argumentName];

            if (argumentValue == null)
                return null;
            return argumentValue;
        }
    }
}
