using System;

namespace AppConfigCodeGenerator
{
	public static class Program
	{
		/// <summary>
		/// Write the configuration class generated from a .config file to the standard output
		/// </summary>
		/// <param name="args">The namespace, the application name, the language and the .config path</param>
		/// <returns>0 when the code is written, 1 for a wrong usage</returns>
		public static int Main(string[] args)
		{
			if (args.Length < 4)
			{
				Console.Error.WriteLine("Usage: AppConfigCodeGenerator <namespace> <applicationName> <CSharp|VisualBasic|JScript> <configPath>");
				return 1;
			}
			CodeGenerator.AvailableLanguage language = Enum.Parse<CodeGenerator.AvailableLanguage>(args[2]);
			Console.Write(CodeGenerator.Generate(args[0], args[1], language, args[3]));
			return 0;
		}
	}
}
