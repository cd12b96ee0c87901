/*
 * Tests that the clean task rewrites a .config file in place. It drops the type, default and
 * separator attributes from appSettings entries and leaves their values and the connection strings
 * unchanged. It also checks that a missing file makes Execute return false and log exactly one
 * error. Each test wires the task to a recording build engine so the logged errors can be
 * asserted.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Build.Framework;
using Xunit;

namespace AppConfigCodeGenerator.Tests
{
	public class AppConfigCleanTaskTests
	{
		/// <summary>
		/// A build engine that records the errors the task logs
		/// </summary>
		private class RecordingBuildEngine : IBuildEngine
		{
			/// <summary>
			/// Collects every error the task logs; warnings, messages and custom events are
			/// discarded, so only errors can be asserted.
			/// </summary>
			public List<BuildErrorEventArgs> Errors = new List<BuildErrorEventArgs>();
			public bool ContinueOnError => false;
			public int LineNumberOfTaskNode => 0;
			public int ColumnNumberOfTaskNode => 0;
			public string ProjectFileOfTaskNode => string.Empty;
			public void LogErrorEvent(BuildErrorEventArgs e) => Errors.Add(e);
			public void LogWarningEvent(BuildWarningEventArgs e) { }
			public void LogMessageEvent(BuildMessageEventArgs e) { }
			public void LogCustomEvent(CustomBuildEventArgs e) { }
			/// <summary>
			/// No nested project build is expected here, so it reports failure without building
			/// anything.
			/// </summary>
			public bool BuildProjectFile(string projectFileName, string[] targetNames, IDictionary globalProperties, IDictionary targetOutputs) => false;
		}

		[Fact]
		public void StripsGeneratorAttributesAndKeepsValues()
		{
			// GetTempFileName creates an empty file that is then overwritten with the sample
			// configuration; the finally block deletes it even when an assertion fails.
			string path = Path.GetTempFileName();
			File.WriteAllText(path,
				"<configuration><appSettings>" +
				"<add key=\"port\" value=\"8080\" type=\"int\" default=\"80\" />" +
				"<add key=\"ids\" value=\"1,2\" type=\"int[]\" separator=\",\" />" +
				"</appSettings>" +
				"<connectionStrings><add name=\"main\" connectionString=\"Server=x\" providerName=\"p\" /></connectionStrings></configuration>");
			RecordingBuildEngine engine = new RecordingBuildEngine();
			AppConfigCleanTask task = new AppConfigCleanTask { BuildEngine = engine, FileName = path };
			try
			{
				Assert.True(task.Execute());
				XElement root = XDocument.Load(path).Root;
				string[] settings = root.Element("appSettings").Elements()
					.Select(add => string.Join(" ", add.Attributes().Select(attribute => attribute.ToString())))
					.ToArray();
				// Attributes are joined in document order, so this checks that key and value stay
				// in order and that no other attribute remains.
				Assert.Equal(new string[] { "key=\"port\" value=\"8080\"", "key=\"ids\" value=\"1,2\"" }, settings);
				Assert.Equal("<add name=\"main\" connectionString=\"Server=x\" providerName=\"p\" />",
					root.Element("connectionStrings").Element("add").ToString());
				Assert.Empty(engine.Errors);
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void MissingFileFailsWithOneError()
		{
			RecordingBuildEngine engine = new RecordingBuildEngine();
			// A random name in the temp folder points at a file that does not exist, and nothing
			// creates it.
			AppConfigCleanTask task = new AppConfigCleanTask { BuildEngine = engine, FileName = Path.Combine(Path.GetTempPath(), "missing-" + Path.GetRandomFileName()) };
			Assert.False(task.Execute());
			BuildErrorEventArgs error = Assert.Single(engine.Errors);
			// Only the start of the message is checked.
			Assert.StartsWith("Could not find file", error.Message);
		}
	}
}
