/*
 * Loads a type by its name, reads each public static property and traces it; string properties
 * that return null are gathered and reported on the console as missing tokens. On a resource class
 * like Common, a null means that key has no resource value.
 */
namespace D2F
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Reflection;
    using System.Text;

    public static class Tests
    {
        public static void Test(string stype)
        {
            // Throws when the name cannot be resolved, and matches case-sensitively.
            var type = Type.GetType(stype, true, false);

            List<string> missingTokens = new List<string>();
            foreach (var item in type.GetProperties(BindingFlags.Static | BindingFlags.Public))
            {
                if (item.PropertyType == typeof(string))
                {
                    // The getter is static, so the target is null.
                    var value = item.GetValue(null, null);
                    var svalue = string.Empty;

                    if (value != null)
                    {
                        svalue = value.ToString();
                    }
                    else
                    {
                        missingTokens.Add(item.Name);
                        // A marker so a missing value stands out in the trace.
                        svalue = "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!";
                    }

                    Trace.TraceInformation("Property: {0} = {1}", item.Name, svalue);
                }
                else
                {
                    // Non-string properties such as ResourceManager and Culture are traced by name
                    // only and never read.
                    Trace.TraceInformation(item.Name);
                }
            }

            if (missingTokens.Count > 0)
            {
                var sb = new StringBuilder();
                sb.AppendFormat("{0} missings tokens in {1}", missingTokens.Count, stype);
                sb.AppendLine();

                foreach (var item in missingTokens)
                {
                    sb.AppendLine(item);
                }

                Console.Write(sb.ToString());
            }
            else
            {
                Console.WriteLine(string.Format("No missing tokens for {0}.", stype));
            }
        }
    }
}
