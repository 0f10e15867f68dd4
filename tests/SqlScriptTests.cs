/*
 * Checks the module's DNN install and uninstall SQL scripts by parsing them with the T-SQL
 * ScriptDom parser after replacing DNN's tokens. The parsed statements are compared with the
 * source text of the two data providers, scanned with regular expressions for stored procedure
 * calls, with the LINQ mapping sources, with the article edit form's source and with
 * ArticleTemplateXML. Root is found by walking up from the test binaries, so every path is
 * relative to the project root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;
using ZalneLix.ContentBuilder;

namespace ZalneLix.Tests
{
    /// <summary>Checks the module's DNN SQL scripts against the data providers and the LINQ mappings.</summary>
    public class SqlScriptTests
    {
        /// <summary>
        /// Worked out once when the class is first used; if no folder above the test binaries holds
        /// 001_ZalneLixContentBuilder, the static initializer throws and every test in the class
        /// fails.
        /// </summary>
        private static readonly string Root = FindRoot();
        private static readonly string ScriptDir = Path.Combine(Root, "001_ZalneLixContentBuilder", "Providers", "DataProviders", "SqlDataProvider");
        /// <summary>
        /// Names of procedures, tables, columns and parameters are all compared case-insensitively.
        /// </summary>
        private static readonly StringComparer NoCase = StringComparer.OrdinalIgnoreCase;

        [Fact]
        public void EveryProcedureTheProvidersCallIsCreatedWithTheParametersTheyPass()
        {
            // Maps each created procedure's name to its declared parameters; ToDictionary throws
            // if the script creates two procedures whose names differ only in case.
            var procedures = Parse("01.00.00.SqlDataProvider").OfType<CreateProcedureStatement>()
                .ToDictionary(p => p.ProcedureReference.Name.BaseIdentifier.Value, p => p.Parameters, NoCase);
            // ProviderCalls reads files lazily, so the list is built once and reused for the loop
            // and for the count check.
            var calls = ProviderCalls().ToList();
            var problems = new List<string>();
            foreach (var call in calls)
            {
                IList<ProcedureParameter> declared;
                if (!procedures.TryGetValue(call.Name, out declared))
                    problems.Add(call.Name + ": not created");
                else if (call.Named == null && declared.Count != call.Count)
                    problems.Add(call.Name + ": takes " + declared.Count + ", called with " + call.Count);
                else if (call.Named != null && declared.Any(p => p.Value == null && !call.Named.Contains(p.VariableName.Value, NoCase))
                         || call.Named != null && call.Named.Any(n => !declared.Any(p => NoCase.Equals(p.VariableName.Value, n))))
                    problems.Add(call.Name + ": parameters differ from " + string.Join(", ", call.Named));
            }
            // The lower bound guards against the scan quietly finding almost nothing, which would
            // let an empty problem list pass.
            Assert.True(calls.Select(c => c.Name).Distinct().Count() >= 200, "procedures called: " + calls.Count);
            Assert.Empty(problems);
        }

        [Fact]
        public void UninstallDropsEveryProcedureAndTableTheInstallCreates()
        {
            var install = Parse("01.00.00.SqlDataProvider");
            var uninstall = Parse("Uninstall.SqlDataProvider");
            // The "P " and "T " prefixes keep a procedure and a table with the same name apart in
            // the comparison.
            var created = install.OfType<CreateProcedureStatement>().Select(p => "P " + p.ProcedureReference.Name.BaseIdentifier.Value)
                .Concat(install.OfType<CreateTableStatement>().Select(t => "T " + t.SchemaObjectName.BaseIdentifier.Value));
            var dropped = uninstall.OfType<DropProcedureStatement>().SelectMany(d => d.Objects.Select(o => "P " + o.BaseIdentifier.Value))
                .Concat(uninstall.OfType<DropTableStatement>().SelectMany(d => d.Objects.Select(o => "T " + o.BaseIdentifier.Value)));
            // Checking both directions requires every created object to be dropped and every
            // dropped object to have been created; Except also removes duplicates.
            Assert.Empty(created.Except(dropped, NoCase));
            Assert.Empty(dropped.Except(created, NoCase));
        }

        [Fact]
        public void EveryLinqMappedTableIsCreatedWithTheMappedColumns()
        {
            var tables = Parse("01.00.00.SqlDataProvider").OfType<CreateTableStatement>().ToDictionary(
                t => t.SchemaObjectName.BaseIdentifier.Value, t => t.Definition.ColumnDefinitions.Select(c => c.ColumnIdentifier.Value).ToList(), NoCase);
            // Mapping classes are read from two source folders, and both are checked against the
            // same install script.
            var sources = Directory.GetFiles(Path.Combine(Root, "001_ZalneLixContentBuilder", "src", "LINQ"), "*.cs")
                .Concat(Directory.GetFiles(Path.Combine(Root, "013_ZalneLixCBStore", "src", "ZalneLix", "ContentBuilder", "LINQ"), "*.cs"));
            var missing = new List<string>();
            int mapped = 0;
            foreach (var file in sources)
            {
                string table = null;
                // The first pattern takes a Table attribute's name, dropping any schema before the
                // dot; the second takes a Column attribute's arguments and the name of the
                // property that follows it.
                foreach (Match m in Regex.Matches(File.ReadAllText(file),
                    @"\bTable(?:Attribute)?\(\s*Name\s*=\s*""(?:[^"".]*\.)?(\w+)""|\bColumn(?:Attribute)?\((.*?)\)\]\s*public\s+[\w.<>?:]+\s+(\w+)"))
                {
                    // A table attribute sets the table for the columns that come after it in the
                    // same file, and each one counts toward the mapped total.
                    if (m.Groups[1].Success) { table = m.Groups[1].Value; mapped++; continue; }
                    var named = Regex.Match(m.Groups[2].Value, @"\bName\s*=\s*""(\w+)""");
                    // A Name in the Column attribute is used when present; otherwise the column is
                    // named after the property.
                    string column = named.Success ? named.Groups[1].Value : m.Groups[3].Value;
                    List<string> columns;
                    if (!tables.TryGetValue(table, out columns) || !columns.Contains(column, NoCase))
                        missing.Add(table + "." + column);
                }
            }
            // Requires at least 18 mapped tables, so a regex that stops matching cannot let an
            // empty missing list pass.
            Assert.True(mapped >= 18, "LINQ tables found: " + mapped);
            Assert.Empty(missing);
        }

        /// <summary>The catalogue holds the names the article form maps to article columns, and the editor's own
        /// fields that hold no article data (trees, portals, external sources, video, options, discounts,
        /// applications), each of a type the form builds and each W column picked by the form's name test.</summary>
        [Fact]
        public void SeededColumnCatalogueHoldsTheMappedNamesAndTheEditorsOwnFields()
        {
            // The field names and type letters are taken from the form's source text, not from
            // running the form.
            string form = File.ReadAllText(Path.Combine(Root, "002_ZalneLixContentBuilder", "src", "ArticleContentEdit.aspx.cs"));
            var mapped = Regex.Matches(form, @"cName == ""([^""]+)""").Cast<Match>().Select(m => m.Groups[1].Value);
            var own = new[] { Consts.CLASSIFICATIONS_TITLE, Consts.AUTHORS_TITLE, "Portals", "External sources", "Video upload", "Product options", "Product discounts", "Product applications" };
            // Collects the one-letter labels the form's switch handles, written either as case
            // "X": or as case ("X"):.
            var handled = Regex.Matches(form, @"case \(?""(\w)""\)?:").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            var seeded = SeedRows("ZalneLix_CB_TemplateColumns");
            // Sorted lists are compared, so the catalogue must hold each mapped and editor-only
            // name exactly as many times as the form and the list name it.
            Assert.Equal(mapped.Concat(own).OrderBy(n => n, StringComparer.Ordinal), seeded.Select(r => r[0]).OrderBy(n => n, StringComparer.Ordinal));
            Assert.All(seeded, r => Assert.Contains(r[1], handled));
            // Each W row is assigned to the first of portals, external and video that its
            // lowercased name contains, and there must be exactly one of each; First throws if a W
            // row contains none of them.
            Assert.Equal(new[] { "external", "portals", "video" },
                seeded.Where(r => r[1] == "W").Select(r => new[] { "portals", "external", "video" }.First(k => r[0].ToLower().Contains(k))).OrderBy(k => k));
        }

        [Fact]
        public void SeededTemplateReadsIntoNamedTabsHoldingEveryCatalogueColumnWithItsType()
        {
            // Single requires the install script to seed exactly one template row; its third value
            // is the template XML.
            var template = new ArticleTemplateXML(SeedRows("ZalneLix_CB_Templates").Single()[2]);
            var tabs = template.Tabs.Cast<ArticleTemplateXMLTab>().ToList();
            Assert.All(tabs, t => Assert.NotEqual("", t.Name));
            // The approval tab, recognised by its constant GUID, must come last.
            Assert.Equal(Consts.C_APPROVE_TAB_CONTENT_GUID, tabs.Last().Guid);
            var first = tabs[0].Columns.Cast<ArticleTemplateXMLColumn>().Select(c => c.Name + ":" + c.Type).ToList();
            Assert.Contains(Consts.CLASSIFICATIONS_TITLE + ":T", first);
            Assert.Contains(Consts.AUTHORS_TITLE + ":T", first);
            var placed = tabs.SelectMany(t => t.Columns.Cast<ArticleTemplateXMLColumn>()).Select(c => c.Name + ":" + c.Type);
            // Compared as sorted name:type lists, every catalogue column has to appear in the
            // template exactly once with the same type, and no other column may appear.
            Assert.Equal(SeedRows("ZalneLix_CB_TemplateColumns").Select(r => r[0] + ":" + r[1]).OrderBy(n => n), placed.OrderBy(n => n));
        }

        /// <summary>The string values of each row that the install script's INSERT ... VALUES puts into a table.</summary>
        internal static List<string[]> SeedRows(string table)
        {
            // Only INSERTs at the top level of a batch are found; the casts throw unless the
            // target is a named table, the source is VALUES, and every value is a string literal.
            return Parse("01.00.00.SqlDataProvider").OfType<InsertStatement>()
                .Where(i => NoCase.Equals(((NamedTableReference)i.InsertSpecification.Target).SchemaObject.BaseIdentifier.Value, table))
                .SelectMany(i => ((ValuesInsertSource)i.InsertSpecification.InsertSource).RowValues)
                .Select(r => r.ColumnValues.Select(v => ((StringLiteral)v).Value).ToArray()).ToList();
        }

        /// <summary>
        /// Positional calls fill Count and leave Named null; GetCommand calls fill Named and leave
        /// Count unused.
        /// </summary>
        private class Call { public string Name; public int Count; public List<string> Named; }

        /// <summary>Stored procedure calls of the two SqlDataProviders, read from their source text:
        /// SqlHelper calls with their values by position, GetCommand calls with their named parameters.</summary>
        private static IEnumerable<Call> ProviderCalls()
        {
            foreach (var path in new[] { "001_ZalneLixContentBuilder/src/SqlDataProvider.cs", "010_ZalneLixCBLicensing/src/SqlDataProvider.cs" })
            {
                // Comments are stripped first, so calls that are commented out in the provider are
                // not counted.
                string source = Regex.Replace(File.ReadAllText(Path.Combine(Root, path)), @"/\*.*?\*/|//[^\n]*", "", RegexOptions.Singleline);
                foreach (Match m in Regex.Matches(source, @"SqlHelper\.Execute\w+\s*\("))
                {
                    // m.Index + m.Length - 1 is the position of the opening parenthesis; args[0]
                    // is the connection and args[1] the procedure name.
                    var args = TopLevel(source, m.Index + m.Length - 1);
                    // Calls whose second argument mentions CommandType use the other SqlHelper
                    // overload and are skipped.
                    if (args[1].Contains("CommandType")) continue;
                    var values = args.Skip(2).ToList();
                    // A single new object[...] argument is expanded into its items; for example,
                    // new object[] { a, b } counts as 2, while new object[0] with no braces counts
                    // as 0.
                    var array = values.Count == 1 ? Regex.Match(values[0], @"^new\s+object\s*\[\s*\d*\s*\]\s*(\{)?", RegexOptions.IgnoreCase) : Match.Empty;
                    if (array.Success)
                        values = array.Groups[1].Success ? TopLevel(values[0], array.Index + array.Length - 1).Where(v => v.Length > 0).ToList() : new List<string>();
                    // The procedure name is the first quoted word in the second argument, so
                    // ObjectQualifier + "GetX" gives GetX.
                    yield return new Call { Name = Regex.Match(args[1], @"""(\w+)""").Groups[1].Value, Count = values.Count };
                }
                foreach (Match m in Regex.Matches(source, @"GetCommand\(""(\w+)""\)"))
                {
                    var next = Regex.Match(source.Substring(m.Index + m.Length), @"\n\s*(public|private|protected)\s");
                    // The call's body is taken to run up to the next line that starts with an
                    // access modifier, meaning the next member, or to the end of the file.
                    string body = next.Success ? source.Substring(m.Index + m.Length, next.Index) : source.Substring(m.Index + m.Length);
                    yield return new Call { Name = m.Groups[1].Value, Named = Regex.Matches(body, @"new SqlParameter\(""(@\w+)""").Cast<Match>().Select(p => p.Groups[1].Value).ToList() };
                }
            }
        }

        /// <summary>The comma-separated top-level items of the bracket that opens at <paramref name="open"/>.</summary>
        private static List<string> TopLevel(string text, int open)
        {
            // Brackets of all three kinds share one depth count; only commas at depth 1 split
            // items. For example, f(a, g(b, c)) gives "a" and "g(b, c)", and f() gives one empty
            // item.
            var items = new List<string>();
            int depth = 0, start = open + 1;
            for (int i = open; i < text.Length; i++)
            {
                char c = text[i];
                // A double quote skips to the next double quote, so brackets and commas inside a
                // string literal are not counted.
                if (c == '"') { i = text.IndexOf('"', i + 1); continue; }
                if (c == '(' || c == '[' || c == '{') depth++;
                else if (c == ')' || c == ']' || c == '}') { if (--depth == 0) { items.Add(text.Substring(start, i - start).Trim()); return items; } }
                else if (c == ',' && depth == 1) { items.Add(text.Substring(start, i - start).Trim()); start = i + 1; }
            }
            // Reached only when the text ends before the opening bracket is closed.
            throw new FormatException("unclosed bracket at " + open);
        }

        /// <summary>The statements of a DNN script, its tokens replaced as DNN does with the usual settings.</summary>
        private static List<TSqlStatement> Parse(string script)
        {
            // {databaseOwner} becomes "dbo." and {objectQualifier} becomes empty, so the names in
            // the parsed script carry no prefix.
            string text = File.ReadAllText(Path.Combine(ScriptDir, script)).Replace("{databaseOwner}", "dbo.").Replace("{objectQualifier}", "");
            IList<ParseError> errors;
            // The true argument parses with quoted identifiers on.
            var parsed = (TSqlScript)new TSql150Parser(true).Parse(new StringReader(text), out errors);
            // Any parse error fails the calling test, and the message names the script along with
            // each error's line and text.
            Assert.True(errors.Count == 0, script + ": " + string.Join("; ", errors.Select(e => "line " + e.Line + ": " + e.Message)));
            // Each batch's top-level statements are combined into a single list.
            return parsed.Batches.SelectMany(b => b.Statements).ToList();
        }

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries' folder until it finds one that contains
            // 001_ZalneLixContentBuilder.
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "001_ZalneLixContentBuilder")))
                dir = dir.Parent;
            if (dir == null) throw new DirectoryNotFoundException("project root above " + AppDomain.CurrentDomain.BaseDirectory);
            return dir.FullName;
        }
    }
}
