/*
 * Tests the code generator end to end. Each case writes appSettings and connectionStrings sections
 * into a temporary .config file, generates source text from it and checks that text for expected
 * fragments. The cases cover C# and Visual Basic output and the separator and default fallbacks.
 * They also check that only add entries become properties, that keys which are not identifiers get
 * valid property names, and that an empty configuration gives a class with no members.
 */
using System.IO;
using Xunit;

namespace AppConfigCodeGenerator.Tests
{
	public class CodeGeneratorTests
	{
		/// <summary>
		/// verbose has an empty value, so its getter returns the default instead, which appears as
		/// ToBoolean("true"). ids sets a comma separator, which must appear both in the Split call
		/// and in the Save call.
		/// </summary>
		private const string Settings =
			"<appSettings>" +
			"<add key=\"name\" value=\"Demo\" />" +
			"<add key=\"port\" value=\"8080\" type=\"int\" />" +
			"<add key=\"verbose\" value=\"\" type=\"bool\" default=\"true\" />" +
			"<add key=\"ids\" value=\"1,2\" type=\"int[]\" separator=\",\" />" +
			"</appSettings>" +
			"<connectionStrings><add name=\"main\" connectionString=\"Server=x\" /></connectionStrings>";

		/// <summary>
		/// Write the sections into a temporary .config and generate its class
		/// </summary>
		private static string Generate(string sections, CodeGenerator.AvailableLanguage language, string projectNamespace = "Demo")
		{
			string path = Path.GetTempFileName();
			// The sections are wrapped in a configuration root with an XML declaration, so callers
			// pass only the inner elements.
			File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration>" + sections + "</configuration>");
			try
			{
				// The application name MyApp.exe is expected to give the class name
				// MyAppConfiguration, without the extension.
				return CodeGenerator.Generate(projectNamespace, "MyApp.exe", language, path);
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void GeneratesCSharpClass()
		{
			string code = Generate(Settings, CodeGenerator.AvailableLanguage.CSharp);
			Assert.Contains("namespace Demo.Configuration", code);
			Assert.Contains("public sealed partial class MyAppConfiguration", code);
			Assert.Contains("/// <summary>", code);
			Assert.Contains("public static string Name", code);
			Assert.Contains("public static int Port", code);
			// Typed settings read the raw string from AppSettings by its key and convert it with
			// System.Convert.
			Assert.Contains("return System.Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings[\"port\"]);", code);
			Assert.Contains("return System.Convert.ToBoolean(\"true\");", code);
			Assert.Contains("public static int[] Ids", code);
			Assert.Contains("ConvertArray<int>(System.Configuration.ConfigurationManager.AppSettings[\"ids\"].Split(','))", code);
			// Array setters save through the generic overload and pass the same separator that the
			// getter splits on.
			Assert.Contains("MyAppConfiguration.Save(\"ids\", value, ',');", code);
			Assert.Contains("public static System.Configuration.ConnectionStringSettings Main", code);
			Assert.Contains("ConnectionStrings[\"main\"]", code);
			// The conversion and save helpers are emitted as private static members of the
			// generated class.
			Assert.Contains("private static T[] ConvertArray<T>(string[] stringArray)", code);
			Assert.Contains("private static void Save(string propertyName, object propertyValue)", code);
			Assert.Contains("private static void Save<T>(string propertyName, System.Collections.Generic.IEnumerable<T> propertyValue, char separator)", code);
			Assert.Contains("private static void SaveAppSetting(string propertyName, string propertyValue)", code);
		}

		[Fact]
		public void GeneratesVisualBasicClass()
		{
			string code = Generate(Settings, CodeGenerator.AvailableLanguage.VisualBasic);
			Assert.Contains("Namespace Demo.Configuration", code);
			Assert.Contains("'''<summary>", code);
			Assert.Contains("Public Shared Property Port() As Integer", code);
			Assert.Contains("Return System.Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings(\"port\"))", code);
			// In Visual Basic the comma separator is written as ChrW(44), the character code of a
			// comma.
			Assert.Contains("ConvertArray(Of Integer)(System.Configuration.ConfigurationManager.AppSettings(\"ids\").Split(Global.Microsoft.VisualBasic.ChrW(44)))", code);
			Assert.Contains("Public Shared ReadOnly Property Main() As System.Configuration.ConnectionStringSettings", code);
			Assert.Contains("Private Overloads Shared Sub Save(Of T)(", code);
			Assert.Contains("Private Shared Sub SaveAppSetting(", code);
		}

		/// <summary>
		/// An empty separator falls back to ';'. An empty default gives default(int) for a value
		/// type, string.Empty for a string and an empty array for an array type.
		/// </summary>
		[Theory]
		[InlineData("<add key=\"ids\" value=\"1\" type=\"int[]\" separator=\"\" />", "AppSettings[\"ids\"].Split(';')")]
		[InlineData("<add key=\"port\" value=\"\" type=\"int\" default=\"\" />", "return default(int);")]
		[InlineData("<add key=\"name\" value=\"\" default=\"\" />", "return string.Empty;")]
		[InlineData("<add key=\"ids\" value=\"\" type=\"int[]\" default=\"\" />", "return new int[0];")]
		public void AppliesSeparatorAndDefaultRules(string setting, string expected)
		{
			string code = Generate("<appSettings>" + setting + "</appSettings>", CodeGenerator.AvailableLanguage.CSharp);
			Assert.Contains(expected, code);
		}

		[Fact]
		public void OnlyAddEntriesBecomeProperties()
		{
			// clear and remove elements are skipped, so the removed keys legacy and old must not
			// show up as property names.
			string code = Generate(
				"<appSettings><clear /><remove key=\"legacy\" /><add key=\"port\" value=\"1\" /></appSettings>" +
				"<connectionStrings><clear /><remove name=\"old\" /><add name=\"main\" connectionString=\"Server=x\" /></connectionStrings>",
				CodeGenerator.AvailableLanguage.CSharp);
			Assert.Contains("public static string Port", code);
			Assert.Contains("public static System.Configuration.ConnectionStringSettings Main", code);
			Assert.DoesNotContain("Legacy", code);
			Assert.DoesNotContain("Old", code);
		}

		[Fact]
		public void KeysThatAreNotIdentifiersGiveValidPropertyNames()
		{
			// Colons, dots, hyphens and spaces become underscores and the first letter is
			// upper-cased, so client.retry-count gives Client_retry_count. The accessor still
			// looks up the original key.
			string code = Generate(
				"<appSettings><add key=\"webpages:Version\" value=\"3\" /><add key=\"client.retry-count\" value=\"3\" type=\"int\" /><add key=\"display name\" value=\"x\" /></appSettings>" +
				"<connectionStrings><add name=\"Main.Db\" connectionString=\"Server=x\" /></connectionStrings>",
				CodeGenerator.AvailableLanguage.CSharp);
			Assert.Contains("public static string Webpages_Version", code);
			Assert.Contains("public static int Client_retry_count", code);
			Assert.Contains("AppSettings[\"client.retry-count\"]", code);
			Assert.Contains("public static string Display_name", code);
			Assert.Contains("public static System.Configuration.ConnectionStringSettings Main_Db", code);
			Assert.Contains("ConnectionStrings[\"Main.Db\"]", code);
		}

		[Fact]
		public void EmptyConfigGivesBareClassInApplicationNamespace()
		{
			// With an empty project namespace, the namespace comes from the application name,
			// giving MyApp.Configuration. With no settings, no static members are generated,
			// helpers included.
			string code = Generate(string.Empty, CodeGenerator.AvailableLanguage.CSharp, string.Empty);
			Assert.Contains("namespace MyApp.Configuration", code);
			Assert.Contains("public sealed partial class MyAppConfiguration", code);
			Assert.DoesNotContain("public static", code);
			Assert.DoesNotContain("private static", code);
		}
	}
}
