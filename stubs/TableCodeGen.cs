// Stand-in for the TableCodeGen CSV-to-table code generator that C2TDemo demonstrates.
using System.Globalization;
using System.Text;

public static class TableCodeGen
{
    /// <summary>
    /// C# source for a class named className with one public field per CSV header column, typed int, float or
    /// string from the first data row, and a static Parse that reads such CSV text into a list of rows.
    /// </summary>
    public static string Generate(string csv, string className)
    {
        string[] lines = csv.Replace("\r", "").Trim().Split('\n');
        string[] header = lines[0].Split(',');
        string[] first = lines.Length > 1 ? lines[1].Split(',') : new string[0];
        StringBuilder fields = new StringBuilder();
        StringBuilder reads = new StringBuilder();
        for (int i = 0; i < header.Length; i++)
        {
            string name = header[i].Trim();
            string value = i < first.Length ? first[i].Trim() : "";
            int n;
            float f;
            string type = int.TryParse(value, out n) ? "int" : float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? "float" : "string";
            string read = type == "string" ? "c[" + i + "].Trim()" : type + ".Parse(c[" + i + "], CultureInfo.InvariantCulture)";
            fields.AppendLine("    public " + type + " " + name + ";");
            reads.AppendLine("            row." + name + " = " + read + ";");
        }
        return "using System.Collections.Generic;\nusing System.Globalization;\n\n"
            + "public class " + className + "\n{\n" + fields
            + "\n    public static List<" + className + "> Parse(string csv)\n    {\n"
            + "        List<" + className + "> rows = new List<" + className + ">();\n"
            + "        string[] lines = csv.Replace(\"\\r\", \"\").Trim().Split('\\n');\n"
            + "        for (int i = 1; i < lines.Length; i++)\n        {\n"
            + "            string[] c = lines[i].Split(',');\n"
            + "            " + className + " row = new " + className + "();\n" + reads
            + "            rows.Add(row);\n        }\n        return rows;\n    }\n}\n";
    }
}
