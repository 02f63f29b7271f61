/*
 * Gives tests reflection access to the forms' private fields and handlers, and writes gzip map
 * files. Test parallelization is off for the assembly because the tests share the Common singleton
 * and open real windows.
 */
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FENVITRO.Tests
{
    /// <summary>
    /// Reaches the forms' controls and handlers, which the designer code keeps private.
    /// </summary>
    static class FormParts
    {
        /// <summary>
        /// Only non-public instance members match, so naming a public or static member makes the
        /// lookup return null and the call throw.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, Private).GetValue(form);
        }

        public static void Set(object form, string field, object value)
        {
            form.GetType().GetField(field, Private).SetValue(form, value);
        }

        public static object Call(object form, string method, params object[] args)
        {
            return form.GetType().GetMethod(method, Private).Invoke(form, args);
        }

        /// <summary>
        /// Writes a map file: the XML compressed with gzip, as the program reads it.
        /// </summary>
        public static string Map(string xml)
        {
            // GetTempFileName already creates an empty file, which File.Create truncates and then
            // fills.
            string path = Path.GetTempFileName();
            using (FileStream file = File.Create(path))
            {
                GZipClass.ToGZip(new MemoryStream(Encoding.UTF8.GetBytes(xml)), file);
            }
            return path;
        }

        /// <summary>
        /// Two clubs, with two-byte course and hole data, so a load can be checked field by field.
        /// </summary>
        public const string Clubs = "<Dataset><Name>Test map</Name><Comment>For tests</Comment>"
            + "<CreationDateTime>2015-06-26T00:00:00</CreationDateTime><Weeks>26</Weeks><ClubCount>2</ClubCount>"
            + "<ClubList><Data><No>1</No><Country>Korea</Country><ClubName>Seoul Club</ClubName></Data>"
            + "<Data><No>2</No><Country>Japan</Country><ClubName>Tokyo Club</ClubName></Data></ClubList>"
            + "<Course>0102</Course><Hole>0304</Hole></Dataset>";
    }
}
