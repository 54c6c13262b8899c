/*
 * Reads or writes Windows registry values named in a JSON object, as chosen by the first of three
 * command-line arguments. With "get", each name is filled with the value read under the key path,
 * or keeps its JSON value if none is found, and the object is printed as one-line JSON. With
 * "set", each JSON value is written under that path.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Win32;

namespace WindowsRegistry
{
    class Program
    {
        static void Main(string[] args)
        {
            // Any other argument count prints an error; three arguments with another verb do
            // nothing.
            if(args.Length == 3)
            {
                if(args[0].Equals("get"))
                {
                    string path = args[1];
                    JObject regValues = JObject.Parse(args[2]);
                    foreach (var value in regValues)
                    {
                        // The JSON token is the default, so an absent value name returns that
                        // token itself.
                        Object returnValue = Registry.GetValue(path, value.Key, value.Value);
                        if(returnValue is int)
                        {
                            // A DWORD arrives as int and stays a JSON number, so 1 is printed as
                            // 1, not "1".
                            regValues[value.Key] = int.Parse(Registry.GetValue(path, value.Key, returnValue).ToString());
                        }
                        // Binary values come back as byte arrays, kept as Base64 text; multi-string
                        // values come back as string arrays, kept as JSON arrays.
                        else if(returnValue is Array)
                        {
                            regValues[value.Key] = returnValue is byte[] ? new JValue(returnValue) : (JToken)new JArray(returnValue);
                        }
                        // A missing key (null) or value name (the JSON default) keeps the value given.
                        else if(returnValue != null && !(returnValue is JToken))
                        {
                            // Other kinds, such as a QWORD read as long, are kept as their text.
                            regValues[value.Key] = Registry.GetValue(path, value.Key, returnValue).ToString();
                        }
                    }
                    Console.WriteLine(regValues.ToString(Formatting.None));
                }
                else if(args[0].Equals("set"))
                {
                    string path = args[1];
                    JObject regValues = JObject.Parse(args[2]);

                    foreach (var value in regValues)
                    {
                        // Integer tokens become int so they are written as DWORDs; a number beyond
                        // the int range makes Convert throw OverflowException.
                        if(value.Value.Type.Equals(JTokenType.Integer))
                        {
                            Registry.SetValue(path, value.Key, Convert.ToInt32(value.Value));
                        }
                        else
                        {
                            // Other tokens are passed as objects, so Registry.SetValue picks the
                            // value kind.
                            Registry.SetValue(path, value.Key, value.Value);
                        }
                        
                    }
                }
            }
            else
            {
                Console.WriteLine("Invalid paramaters");
            }
           
        }
    }
}
