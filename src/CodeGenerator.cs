using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Xml.Linq;
using System.IO;
using Laedit.Extensions.CodeDomExtensions;

namespace AppConfigCodeGenerator
{
	public static class CodeGenerator
	{
		/// <summary>
		/// The available .Net languages
		/// </summary>
		public enum AvailableLanguage
		{
			CSharp, 
			VisualBasic, 
			JScript
		}
		/// <summary>
		/// Checks if the class SaveAppSetting needs to be included
		/// If no "set" method will be included, the Save method will not be included
		/// </summary>
		private static bool includeSaveAppSetting = false;
		/// <summary>
		/// Checks if the method Save needs to be included
		/// </summary>
		private static bool includeSave = false;
		/// <summary>
		/// Checks if the method Save for IEnumerable values needs to be included
		/// </summary>
		private static bool includeSaveIEnumerable = false;
		/// <summary>
		/// Checks if the method ConvertArray needs to be included
		/// </summary>
		private static bool includeConvertArray = false;
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Boolean"
		/// </summary>
		private static readonly CodeTypeReference TYPE_BOOLEAN = new CodeTypeReference("System.Boolean");
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Boolean[]"
		/// </summary>
		private static readonly CodeTypeReference TYPE_BOOLEAN_ARRAY = new CodeTypeReference("System.Boolean", 1);
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Char"
		/// </summary>
		private static readonly CodeTypeReference TYPE_CHAR = new CodeTypeReference("System.Char");
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Char[]"
		/// </summary>
		private static readonly CodeTypeReference TYPE_CHAR_ARRAY = new CodeTypeReference("System.Char", 1);
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Configuration.Configuration"
		/// </summary>
		private static readonly CodeTypeReference TYPE_CONFIGURATION = new CodeTypeReference("System.Configuration.Configuration");
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Configuration.ConfigurationManager"
		/// </summary>
		private static readonly CodeTypeReference TYPE_CONFIGURATIONMANAGER = new CodeTypeReference("System.Configuration.ConfigurationManager");
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Configuration.ConfigurationSaveMode"
		/// </summary>
		private static readonly CodeTypeReference TYPE_CONFIGURATIONSAVEMODE = new CodeTypeReference("System.Configuration.ConfigurationSaveMode");
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Configuration.ConfigurationUserLevel"
		/// </summary>
		private static readonly CodeTypeReference TYPE_CONFIGURATIONUSERLEVEL = new CodeTypeReference("System.Configuration.ConfigurationUserLevel");
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Configuration.ConnectionStringSettings"
		/// </summary>
		private static readonly CodeTypeReference TYPE_CONNECTIONSTRINGSETTINGS = new CodeTypeReference("System.Configuration.ConnectionStringSettings");
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.DateTime"
		/// </summary>
		private static readonly CodeTypeReference TYPE_DATETIME = new CodeTypeReference("System.DateTime");
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.DateTime[]"
		/// </summary>
		private static readonly CodeTypeReference TYPE_DATETIME_ARRAY = new CodeTypeReference("System.DateTime", 1);
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Decimal"
		/// </summary>
		private static readonly CodeTypeReference TYPE_DECIMAL = new CodeTypeReference("System.Decimal");
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Decimal[]"
		/// </summary>
		private static readonly CodeTypeReference TYPE_DECIMAL_ARRAY = new CodeTypeReference("System.Decimal", 1);
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Double"
		/// </summary>
		private static readonly CodeTypeReference TYPE_DOUBLE = new CodeTypeReference("System.Double");
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Double[]"
		/// </summary>
		private static readonly CodeTypeReference TYPE_DOUBLE_ARRAY = new CodeTypeReference("System.Double", 1);
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Int32"
		/// </summary>
		private static readonly CodeTypeReference TYPE_INT32 = new CodeTypeReference("System.Int32");
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Int32[]"
		/// </summary>
		private static readonly CodeTypeReference TYPE_INT32_ARRAY = new CodeTypeReference("System.Int32", 1);
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Object"
		/// </summary>
		private static readonly CodeTypeReference TYPE_OBJECT = new CodeTypeReference("System.Object");
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Single"
		/// </summary>
		private static readonly CodeTypeReference TYPE_SINGLE = new CodeTypeReference("System.Single");
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Single[]"
		/// </summary>
		private static readonly CodeTypeReference TYPE_SINGLE_ARRAY = new CodeTypeReference("System.Single", 1);
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.String"
		/// </summary>
		private static readonly CodeTypeReference TYPE_STRING = new CodeTypeReference("System.String");
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.String[]"
		/// </summary>
		private static readonly CodeTypeReference TYPE_STRING_ARRAY = new CodeTypeReference("System.String", 1);
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.UInt32"
		/// </summary>
		private static readonly CodeTypeReference TYPE_UINT32 = new CodeTypeReference("System.UInt32");
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.UInt32[]"
		/// </summary>
		private static readonly CodeTypeReference TYPE_UINT32_ARRAY = new CodeTypeReference("System.UInt32", 1);
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Convert"
		/// </summary>
		private static readonly CodeTypeReference TYPE_CONVERT = new CodeTypeReference("System.Convert");
		/// <summary>
		/// Create a CodeTypeReference from the generic type "T" (for generic methods)
		/// </summary>
		private static readonly CodeTypeReference TYPE_T = new CodeTypeReference("T", CodeTypeReferenceOptions.GenericTypeParameter);
		/// <summary>
		/// Create a CodeTypeReference from the generic type "T[]" (for generic methods with array)
		/// </summary>
		private static readonly CodeTypeReference TYPE_T_ARRAY = new CodeTypeReference("T", 1);
		/// <summary>
		/// Create a CodeTypeReference from the generic type "System.Collections.IEnumerator" (to use IEnumerable)
		/// </summary>
		private static readonly CodeTypeReference TYPE_IENUMERATOR = new CodeTypeReference("System.Collections.IEnumerator");
		
		/// <summary>
		/// Create a CodeFieldReferenceExpression named "Empty" on the CodeType String
		/// The generated code is : "string.Empty"
		/// </summary>
		private static readonly CodeFieldReferenceExpression FIELD_STRING_EMPTY = new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(TYPE_STRING), "Empty");
		/// <summary>
		/// Create a CodePropertyReferenceExpression on the CodeTypeReferenceExpression ConfigurationManager to get the ConnectionStrings
		/// The generated code is : "ConfigurationManager.ConnectionStrings"
		/// </summary>
		private static readonly CodePropertyReferenceExpression PROPERTY_CONFIGURATIONMANAGER_CONNECTIONSTRINGS = new CodePropertyReferenceExpression(
			new CodeTypeReferenceExpression(TYPE_CONFIGURATIONMANAGER),
			"ConnectionStrings");
		/// <summary>
		/// Create a CodePropertyReferenceExpression named "Modified" from the enum ConfigurationSaveMode
		/// The generated code is : "ConfigurationSaveMode.Modified"
		/// </summary>
		private static readonly CodePropertyReferenceExpression PROPERTY_CONFIGURATIONSAVEMODE_MODIFIED = new CodePropertyReferenceExpression(
			new CodeTypeReferenceExpression(TYPE_CONFIGURATIONSAVEMODE), 
			"Modified");
		/// <summary>
		/// Create a CodePropertyReferenceExpression named "None" from the enum ConfigurationUserLevel
		/// The generated code is : "ConfigurationUserLevel.None"
		/// </summary>
		private static readonly CodePropertyReferenceExpression PROPERTY_CONFIGURATIONUSERLEVEL_NONE = new CodePropertyReferenceExpression(
			new CodeTypeReferenceExpression(TYPE_CONFIGURATIONUSERLEVEL), 
			"None");
		/// <summary>
		/// Create a CodePropertyReferenceExpression named "Settings" from the type AppSettingsSection
		/// The generated code is : "Settings"
		/// </summary>
		private const string PROPERTY_APPSETTINGS_SETTINGS = "Settings";
		/// <summary>
		/// Create a CodePropertyReferenceExpression on the CodeTypeReferenceExpression ConfigurationManager to get the AppSettings
		/// The generated code is : "ConfigurationManager.AppSettings"
		/// </summary>
		private const string PROPERTY_CONFIGURATIONMANAGER_APPSETTINGS = "AppSettings";
		/// <summary>
		/// Create a CodePropertyReferenceExpression named "Value" from the type KeyValueConfigurationElement
		/// The generated code is : "Value"
		/// </summary>
		private const string PROPERTY_SETTINGS_VALUE = "Value";
		/// <summary>
		/// Create a CodePropertyReferenceExpression named "Length" on an array
		/// The generated code is : "array.Length"
		/// </summary>
		private const string PROPERTY_ARRAY_LENGTH = "Length";
		/// <summary>
		/// Create a CodePropertyReferenceExpression named "Current" on an enumerator
		/// The generated code is : "enumerator.Current"
		/// </summary>
		private const string PROPERTY_IENUMERABLE_CURRENT = "Current";
		/// <summary>
		/// Create a CodeMethodInvokeExpression named "IsNullOrEmpty" on type CodeTypeReferenceExpression
		/// The generated code is : "String.IsNullOrEmpty()"
		/// </summary>
		private const string METHOD_STRING_ISNULLOREMPTY = "IsNullOrEmpty";
		/// <summary>
		/// Create a CodeMethodInvokeExpression named "Split" on type CodeInvokeMethod
		/// The generated code is : "string.Split()"
		/// </summary>
		private const string METHOD_STRING_SPLIT = "Split";
		/// <summary>
		/// Create a CodeMethodInvokeExpression named "Remove" on type CodeInvokeMethod
		/// The generated code is : "string.Remove()"
		/// </summary>
		private const string METHOD_STRING_REMOVE = "Remove";
		/// <summary>
		/// Create a CodeMemberMethod named "ConvertArray" on the type T (generic)
		/// The generated code is : "ConvertArray<T>()"
		/// </summary>
		private const string METHOD_GENERATEDCONFIGURATION_CONVERT_ARRAY = "ConvertArray";
		/// <summary>
		/// Create a CodeMemberMethod named "Save"
		/// The generated code is : "Save()"
		/// </summary>
		private const string METHOD_GENERATEDCONFIGURATION_SAVE = "Save";
		/// <summary>
		/// Create a CodeMemberMethod named "SaveAppSetting"
		/// The generated code is : "SaveAppSetting()"
		/// </summary>
		private const string METHOD_GENERATEDCONFIGURATION_SAVE_APPSETTING = "SaveAppSetting";
		/// <summary>
		/// Create a CodeMemberMethod named "Save" on CodeTypeReferenceExpression Configuration
		/// The generated code is : "Configuration.Save()"
		/// </summary>
		private const string METHOD_CONFIGURATION_SAVE = "Save";
		/// <summary>
		/// Create a CodeMemberMethod named "OpenExeConfiguration" on CodeTypeReferenceExpression ConfigurationManager
		/// The generated code is : "ConfigurationManager.OpenExeConfiguration()"
		/// </summary>
		private const string METHOD_CONFIGURATIONMANAGER_OPENEXECONFIGURATION = "OpenExeConfiguration";
		/// <summary>
		/// Create a CodeMemberMethod named "RefreshSection" on CodeTypeReferenceVariable ConfigurationManager
		/// The generated code is : "ConfigurationManager.RefreshSection()"
		/// </summary>
		private const string METHOD_CONFIGURATIONMANAGER_REFRESHSECTION = "RefreshSection";
		/// <summary>
		/// Create a CodeMemberMethod named "ToString" on type Object
		/// The generated code is : "Object.ToString()"
		/// </summary>
		private const string METHOD_OBJECT_TOSTRING = "ToString";
		/// <summary>
		/// Create a CodeMemberMethod named "ToBoolean" on type Convert
		/// The generated code is : "Convert.ToBoolean()"
		/// </summary>
		private const string METHOD_CONVERT_TOBOOLEAN = "ToBoolean";
		/// <summary>
		/// Create a CodeMemberMethod named "ToChar" on type Convert
		/// The generated code is : "Convert.ToChar()"
		/// </summary>
		private const string METHOD_CONVERT_TOCHAR = "ToChar";
		/// <summary>
		/// Create a CodeMemberMethod named "ToDateTime" on type Convert
		/// The generated code is : "Convert.ToDateTime()"
		/// </summary>
		private const string METHOD_CONVERT_TODATETIME = "ToDateTime";
		/// <summary>
		/// Create a CodeMemberMethod named "ToDecimal" on type Convert
		/// The generated code is : "Convert.ToDecimal()"
		/// </summary>
		private const string METHOD_CONVERT_TODECIMAL = "ToDecimal";
		/// <summary>
		/// Create a CodeMemberMethod named "ToDouble" on type Convert
		/// The generated code is : "Convert.ToDouble()"
		/// </summary>
		private const string METHOD_CONVERT_TODOUBLE = "ToDouble";
		/// <summary>
		/// Create a CodeMemberMethod named "ToInt32" on type Convert
		/// The generated code is : "Convert.ToInt32()"
		/// </summary>
		private const string METHOD_CONVERT_TOINT32 = "ToInt32";
		/// <summary>
		/// Create a CodeMemberMethod named "ToUInt32" on type Convert
		/// The generated code is : "Convert.ToUInt32()"
		/// </summary>
		private const string METHOD_CONVERT_TOUINT32 = "ToUInt32";
		/// <summary>
		/// Create a CodeMemberMethod named "ToSingle" on type Convert
		/// The generated code is : "Convert.ToSingle()"
		/// </summary>
		private const string METHOD_CONVERT_TOSINGLE = "ToSingle";
		/// <summary>
		/// Create a CodeMemberMethod named "ChangeType" on type Convert
		/// The generated code is : "Convert.ChangeType()"
		/// </summary>
		private const string METHOD_CONVERT_CHANGETYPE = "ChangeType";
		/// <summary>
		/// Create a CodeMemberMethod named "GetEnumerator" on type IEnumerator
		/// The generated code is : "IEnumerator.GetEnumerator()"
		/// </summary>
		private const string METHOD_IENUMERATOR_GETENUMERATOR = "GetEnumerator";
		/// <summary>
		/// Create a CodeMemberMethod named "MoveNext" on type IEnumerator
		/// The generated code is : "IEnumerator.MoveNext()"
		/// </summary>
		private const string METHOD_IENUMERATOR_MOVENEXT = "MoveNext";

        #region Methods from Console Application
		/// <summary>
		/// Generate the C# code
		/// </summary>
		/// <param name="projectNamespace">The namespace you want for your configuration class</param>
		/// <param name="applicationName">The name of application which contains the .config</param>
		/// <param name="inputFilePath">The path of the .config file</param>
		/// <returns>The generate code</returns>
		public static string Generate(
			string projectNamespace, 
			string applicationName, 
			AvailableLanguage language,
			string inputFilePath)
		{
			XDocument configXmlDocument = XDocument.Load(inputFilePath);
			XElement root = configXmlDocument.Root;
            if (root != null)
            {
                IEnumerable<XElement> appSettings = GetConfigSectionElements(root, "appSettings").Where(element => element.Name == "add");
                IEnumerable<XElement> connectionStrings = GetConfigSectionElements(root, "connectionStrings").Where(element => element.Name == "add");
                CodeDomProvider provider = GetProvider(language);
                CodeCompileUnit compileunit = BuildConfigurationGraph(projectNamespace, Path.GetFileNameWithoutExtension(applicationName), appSettings, connectionStrings);
                return GenerateCode(provider, compileunit, Path.GetFileNameWithoutExtension(applicationName));   
            }
            return "Error when parsing the .config file";
		}
        #endregion

		/// <summary>
		/// Get the appSetting/connectionStrings from the xml configuration
		/// </summary>
		/// <param name="root">The root element of the xml tree</param>
		internal static IEnumerable<XElement> GetConfigSectionElements(XElement root, string sectionName)
		{
			XElement section = root.Element(sectionName);
			IEnumerable<XElement> sectionsElements = new List<XElement>();
			if (section != null && section.HasElements)
			{
				sectionsElements = section.Elements();					
			}
			return sectionsElements;
		}
		/// <summary>
		/// Build the code graph
		/// </summary>
		/// <param name="applicationName">The application name</param>
		/// <param name="appSettings">The xml appSettings</param>
		/// <param name="connectionStrings">The xml connectionStrings</param>
		/// <returns>The code graph</returns>
		private static CodeCompileUnit BuildConfigurationGraph(
			string projectNamespace, 
			string applicationName, 
			IEnumerable<XElement> appSettings, 
			IEnumerable<XElement> connectionStrings)
		{
			includeSaveAppSetting = false;
			includeSave = false;
			includeSaveIEnumerable = false;
			includeConvertArray = false;

			CodeCompileUnit graph = new CodeCompileUnit();
			CodeNamespace ns = new CodeNamespace((string.IsNullOrEmpty(projectNamespace)? applicationName : projectNamespace) + ".Configuration");
			graph.Namespaces.Add(ns);
            ns.AddComment(
                "--------------------------------------------------------------------------------------------",
                "<auto-generatedInfo>",
                "	   This code was generated by AppConfig Code Generator (http://appconfigcodegen.example)",
                "	   AppConfig Code Generator was written by Jane Doe and is under Apache V2.0 License",
                string.Empty,
                "	   This code contains class defined from the contents of the configuration (.config) file",
                string.Empty,
                "	   Generated: " + DateTime.Now.ToString(),
                "</auto-generatedInfo>",
                "--------------------------------------------------------------------------------------------"
            );
			
			CodeTypeDeclaration configurationClass = CreateConfigurationClass(applicationName);
			ns.Types.Add(configurationClass);
			foreach (XElement appSetting in appSettings)
			{
				configurationClass.Members.Add(CreateAppSettingProperty(appSetting, configurationClass.Name));
			}
			foreach (XElement connectionString in connectionStrings)
			{
				configurationClass.Members.Add(CreateConnectionStringProperty(connectionString));
			}
			if (includeConvertArray)
			{
				configurationClass.Members.Add(CreateConvertArrayMethod());
			}
			if (includeSave)
			{
				configurationClass.Members.Add(CreateSaveMethod(configurationClass.Name));
			}
			if (includeSaveIEnumerable)
			{
				configurationClass.Members.Add(CreateSaveIEnumerableMethod(configurationClass.Name));
			}
			if (includeSaveAppSetting)
			{
				configurationClass.Members.Add(CreateSaveAppSettingMethod());
			}
			return graph;
		}
		/// <summary>
		/// Create a class to contains all the appSettings properties and the connectionStrings properties
		/// </summary>
		/// <param name="applicationName">The application name (used to get the name of the class)</param>
		/// <returns>The configuration class</returns>
		private static CodeTypeDeclaration CreateConfigurationClass(string applicationName)
		{
			CodeTypeDeclaration configurationClass = new CodeTypeDeclaration(applicationName + "Configuration");
			configurationClass.IsClass = true;
			configurationClass.TypeAttributes = TypeAttributes.Public | TypeAttributes.Sealed;
            configurationClass.AddDocComment("<summary>", "Provide an easy and safe access to the AppSettings and ConnectionStrings", "This class needs a reference from System.Configuration", "</summary>");
            GeneratedCodeAttribute generatedCode = new GeneratedCodeAttribute("AppConfig Code Generator", Assembly.GetExecutingAssembly().GetName().Version.ToString());
			configurationClass.CustomAttributes.Add(new CodeAttributeDeclaration(generatedCode.GetType().FullName,
				new CodeAttributeArgument(new CodePrimitiveExpression(generatedCode.Tool)),
				new CodeAttributeArgument(new CodePrimitiveExpression(generatedCode.Version))));
            configurationClass.IsPartial = true;
			return configurationClass;
		}					
		/// <summary>
		/// Create an appSetting configuration property
		/// The get statement is based on requested type (if type is int you'll have ConfigurationManager.AppSettings["key"]
		/// The get statement is base on configuration type (if a default value is setted you'll have a surcharge)
		/// </summary>
		/// <param name="xmlAppSetting">The xmlElement containing the "add" node</param>
		/// <param name="ownerClassName">The name of the owner class of the property</param>
		/// <returns>The appSetting property</returns>
		private static CodeMemberProperty CreateAppSettingProperty(XElement xmlAppSetting, string ownerClassName)
		{
			CodeMemberProperty property = new CodeMemberProperty();
			string appSettingKey = xmlAppSetting.Attribute("key").Value;
			property.AddDocComment("<summary>", "Gets and sets the AppSetting " + appSettingKey, "</summary>", "<value>", "The " + appSettingKey + " value", "</value>");
			property.Name = appSettingKey[0].ToString().ToUpper();
			for (int i = 1; i < appSettingKey.Length; i++)
			{
				property.Name += char.IsLetterOrDigit(appSettingKey[i]) ? appSettingKey[i] : '_';
			}
			XAttribute xmlType = xmlAppSetting.Attribute("type");
			bool isArray = false;
			if (xmlType != null)
			{				
				isArray = IsArray(xmlType.Value);
				if (isArray)
				{ 
					xmlType.Value = xmlType.Value.Replace("[]", string.Empty);
				}
				property.Type = GetTypeReference(xmlType.Value, isArray); 
			}
			else
			{
				property.Type = TYPE_STRING; 
			}
			property.Attributes = MemberAttributes.Static | MemberAttributes.Public;
            property.HasGet = true;
            property.HasSet = true;
			XAttribute xmlDefault = xmlAppSetting.Attribute("default");
			char separator = ';';
			if (xmlAppSetting.Attribute("separator") != null)
			{
				string arraySeparator = xmlAppSetting.Attribute("separator").Value;
				if (arraySeparator != string.Empty)
				{
					separator = arraySeparator[0];
				}
			}
			property.GetStatements.AddRange(
				CreateAppSettingPropertyGetStatements(
					appSettingKey, 
					xmlType == null ? null : xmlType.Value, 
					isArray, separator, xmlDefault == null ? null : xmlDefault.Value,
					ownerClassName));
			if (isArray)
			{
				property.SetStatements.Add(new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(ownerClassName), 
					METHOD_GENERATEDCONFIGURATION_SAVE, 
					new CodePrimitiveExpression(appSettingKey), new CodePropertySetValueReferenceExpression(), new CodePrimitiveExpression(separator)));
				includeSaveIEnumerable = true;
			}
			else
			{
				property.SetStatements.Add(new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(ownerClassName),
					METHOD_GENERATEDCONFIGURATION_SAVE,
					new CodePrimitiveExpression(appSettingKey), new CodePropertySetValueReferenceExpression()));
				includeSave = true;
			}
			return property;
		}
		/// <summary>
		/// Check if the string has the array pattern "[]"
		/// </summary>
		/// <param name="type">The string to check</param>
		/// <returns>True if the string contain "[]", else false</returns>
		private static bool IsArray(string type)
		{
			return type.EndsWith("[]");
		}
		/// <summary>
		/// Create an the statements for the get method
		/// The get statement is based on requested type (if type is int you'll have ConfigurationManager.AppSettings["key"]
		/// The get statement is base on configuration type (if a default value is setted you'll have a surcharge)
		/// </summary>
		/// <param name="key">The key</param>
		/// <param name="type">The type</param>
		/// <param name="isArray">True if the property is an array</param>
		/// <param name="separator">The separator to use for split the string (use only if isArray is true)</param>
		/// <param name="appSettingDefault">The appsSetting default value</param>
		/// <returns>The statement return</returns>
		private static CodeStatement[] CreateAppSettingPropertyGetStatements(string key, string type, bool isArray, char separator, string appSettingDefault, string ownerClassName)
		{
			// Create the if / else statement
			List<CodeStatement> statements = new List<CodeStatement>();
			if (isArray)
			{
				type = type.Replace("[]", string.Empty);
				statements = CreateAppSettingPropertyGetStatementsArray(key, type, separator, appSettingDefault, ownerClassName);
			}
			else
			{
				statements = CreateAppSettingPropertyGetStatementsSimple(key, type, appSettingDefault);
			}
			return statements.ToArray();
		}
		/// <summary>
		/// Create an the statements for the get method
		/// The get statement is based on requested type (if type is int you'll have ConfigurationManager.AppSettings["key"]
		/// The get statement is base on configuration type (if a default value is setted you'll have a surcharge)
		/// </summary>
		/// <param name="key">The key</param>
		/// <param name="type">The type</param>
		/// <param name="appSettingDefault">The appsSetting default value</param>
		/// <returns>The statement return</returns>
		private static List<CodeStatement> CreateAppSettingPropertyGetStatementsSimple(string key, string type, string appSettingDefault)
		{
			List<CodeStatement> statements = new List<CodeStatement>();
			if (appSettingDefault == null)
			{
				// If there isn't convert needs, just do it without verification
				if (type != null && type != "string")
				{
					// Don't forget to convert the value
					statements.Add(new CodeMethodReturnStatement(GetConvertToMethod(type, GetConfigurationManagerAppSettingsExpression(key))));
				}
				else
				{
					// Does not need conversion, string it the default type of AppSettings values
					statements.Add(new CodeMethodReturnStatement(GetConfigurationManagerAppSettingsExpression(key)));
				}
			}
			else
			{	
				// We have a default value with a type different of string, a verification its needed
				statements = CreateAppSettingPropertyGetStatementsSimpleWithDefault(key, type, appSettingDefault);
			}
			return statements;
		}
		/// <summary>
		/// Create an the statements for the get method
		/// The get statement is based on requested type (if type is int you'll have ConfigurationManager.AppSettings["key"]
		/// The get statement is base on configuration type (if a default value is setted you'll have a surcharge)
		/// </summary>
		/// <param name="key">The key</param>
		/// <param name="type">The type</param>
		/// <param name="appSettingDefault">The appsSetting default value</param>
		/// <returns>The statement return</returns>
		private static List<CodeStatement> CreateAppSettingPropertyGetStatementsSimpleWithDefault(string key, string type, string appSettingDefault)
		{
			List<CodeStatement> statements = new List<CodeStatement>();
			string appSettingValue = "appSetting";
			if (type != null && type != "string")
			{
				// Declare a variable
				statements.Add(new CodeVariableDeclarationStatement(TYPE_STRING, appSettingValue, GetConfigurationManagerAppSettingsExpression(key)));
				// Create the if / else statement
				statements.Add(
					new CodeConditionStatement(
					// Create the if condition invoking String.IsNullOrEmpty()
					new CodeMethodInvokeExpression(
						new CodeTypeReferenceExpression(TYPE_STRING),
						METHOD_STRING_ISNULLOREMPTY,
						new CodeVariableReferenceExpression(appSettingValue)),
						// Create the true statement (return default value)
						new CodeStatement[] 
					{ 
						appSettingDefault == string.Empty ? 
                        new CodeMethodReturnStatement(new CodeDefaultValueExpression(GetTypeReference(type, false))) : 
						new CodeMethodReturnStatement(
							GetConvertToMethod(
								type, 
								new CodePrimitiveExpression(appSettingDefault)))
					},
						// Create the false statement
						new CodeStatement[] 
						{ 
							new CodeMethodReturnStatement(
								GetConvertToMethod(
									type,
									new CodeVariableReferenceExpression(appSettingValue))) 
						}));
			}
			else
			{
				// Declare a variable
				statements.Add(new CodeVariableDeclarationStatement(TYPE_STRING, appSettingValue, GetConfigurationManagerAppSettingsExpression(key)));
				// Create the if / else statement
				statements.Add(
					new CodeConditionStatement(
						// Create the if condition invoking String.IsNullOrEmpty()
						new CodeMethodInvokeExpression(
							new CodeTypeReferenceExpression(TYPE_STRING),
							METHOD_STRING_ISNULLOREMPTY,
							new CodeVariableReferenceExpression(appSettingValue)),
							// Create the true statement (return default value)
							new CodeStatement[] 
						{ 
							appSettingDefault == string.Empty ? 
                                new CodeMethodReturnStatement(FIELD_STRING_EMPTY) : 
							    new CodeMethodReturnStatement(new CodePrimitiveExpression(appSettingDefault))
						},
							// Create the false statement
							new CodeStatement[] 
							{ 
								new CodeMethodReturnStatement(new CodeVariableReferenceExpression(appSettingValue)) 
							}));
			}
			return statements;
		}
		/// <summary>
		/// Create an the statements for the get method
		/// The get statement is based on requested type (if type is int you'll have ConfigurationManager.AppSettings["key"]
		/// The get statement is base on configuration type (if a default value is setted you'll have a surcharge)
		/// </summary>
		/// <param name="key">The key</param>
		/// <param name="type">The type</param>
		/// <param name="separator">The separator to use for split the string</param>
		/// <param name="appSettingDefault">The appsSetting default value</param>
		/// <returns>The statement return</returns>
		private static List<CodeStatement> CreateAppSettingPropertyGetStatementsArray(string key, string type, char separator, string appSettingDefault, string ownerClassName)
		{
			List<CodeStatement> statements = new List<CodeStatement>();
			if (appSettingDefault == null)
			{
				// If there isn't convert needs, just do it without verification
				if (type != null && type.ToLower() != "string")
				{
					// Don't forget to convert the value
					// Call the generated method for convert array (ConvertArray<T>(array))
					includeConvertArray = true;
					CodeTypeReference genericArrayType = GetTypeReference(type, false);
					CodeMethodReturnStatement genericMethod = new CodeMethodReturnStatement();
					CodeMethodInvokeExpression invokeGenericMethod = new CodeMethodInvokeExpression();
					invokeGenericMethod.Method = new CodeMethodReferenceExpression(
						new CodeTypeReferenceExpression(ownerClassName), 
						METHOD_GENERATEDCONFIGURATION_CONVERT_ARRAY);
					invokeGenericMethod.Method.TypeArguments.Add(genericArrayType);
					invokeGenericMethod.Parameters.Add(
						new CodeMethodInvokeExpression(
							GetConfigurationManagerAppSettingsExpression(key), 
							METHOD_STRING_SPLIT,
							new CodePrimitiveExpression(separator)));
					genericMethod.Expression = invokeGenericMethod;
					statements.Add(genericMethod);
				}
				else
				{
					// Does not need conversion, string it the default type of AppSettings values
					statements.Add(
						new CodeMethodReturnStatement(
							new CodeMethodInvokeExpression(
								GetConfigurationManagerAppSettingsExpression(key),
								METHOD_STRING_SPLIT,
								new CodePrimitiveExpression(separator))));
				}
			}
			else
			{
				// We have a default value with a type different of string, a verification its needed
				statements = CreateAppSettingPropertyGetStatementsArrayWithDefault(key, type, separator, appSettingDefault, ownerClassName);
			}
			return statements;
		}
		/// <summary>
		/// Create an the statements for the get method
		/// The get statement is based on requested type (if type is int you'll have ConfigurationManager.AppSettings["key"]
		/// The get statement is base on configuration type (if a default value is setted you'll have a surcharge)
		/// </summary>
		/// <param name="key">The key</param>
		/// <param name="type">The type</param>
		/// <param name="separator">The separator to use for split the string</param>
		/// <param name="appSettingDefault">The appsSetting default value</param>
		/// <returns>The statement return</returns>
		private static List<CodeStatement> CreateAppSettingPropertyGetStatementsArrayWithDefault(string key, string type, char separator, string appSettingDefault, string ownerClassName)
		{
			List<CodeStatement> statements = new List<CodeStatement>();
			string appSettingValue = "appSetting";
			if (type != null && type != "string")
			{
				// Need conversion, so we'll need the generic method
				includeConvertArray = true;
				CodeTypeReference genericArrayType = GetTypeReference(type, false);
				// The the appSetting as a string
				statements.Add(new CodeVariableDeclarationStatement(TYPE_STRING, appSettingValue, GetConfigurationManagerAppSettingsExpression(key)));
				// Create the return values
				CodeMethodInvokeExpression invokeGenericMethodDefault = new CodeMethodInvokeExpression();
				CodeMethodInvokeExpression invokeGenericMethodParameter = new CodeMethodInvokeExpression();
				invokeGenericMethodDefault.Method = new CodeMethodReferenceExpression(
					new CodeTypeReferenceExpression(ownerClassName), METHOD_GENERATEDCONFIGURATION_CONVERT_ARRAY);
				invokeGenericMethodDefault.Method.TypeArguments.Add(genericArrayType);
				invokeGenericMethodDefault.Parameters.Add(
					new CodeMethodInvokeExpression(
						new CodePrimitiveExpression(appSettingDefault),
						METHOD_STRING_SPLIT,
						new CodePrimitiveExpression(separator)));
				invokeGenericMethodParameter.Method = new CodeMethodReferenceExpression(
					new CodeTypeReferenceExpression(ownerClassName), METHOD_GENERATEDCONFIGURATION_CONVERT_ARRAY);
				invokeGenericMethodParameter.Method.TypeArguments.Add(genericArrayType);
				invokeGenericMethodParameter.Parameters.Add(
					new CodeMethodInvokeExpression(
						new CodeVariableReferenceExpression(appSettingValue), METHOD_STRING_SPLIT,
						new CodePrimitiveExpression(separator)));
				// Create the if / else statement
				statements.Add(
					new CodeConditionStatement(
					// Create the if condition invoking String.IsNullOrEmpty()
					new CodeMethodInvokeExpression(
						new CodeTypeReferenceExpression(TYPE_STRING),
						METHOD_STRING_ISNULLOREMPTY,
						new CodeVariableReferenceExpression(appSettingValue)),
						// Create the true statement (return default value)
						new CodeStatement[] 
					{ 
						appSettingDefault == string.Empty ? 
						new CodeMethodReturnStatement(new CodeArrayCreateExpression(genericArrayType, 0)) :
						new CodeMethodReturnStatement(invokeGenericMethodDefault)
					},
						// Create the false statement
						new CodeStatement[] 
						{ 
							new CodeMethodReturnStatement(invokeGenericMethodParameter) 
						}));
			}
			else
			{
				// Declare a variable
				statements.Add(new CodeVariableDeclarationStatement(TYPE_STRING, appSettingValue, GetConfigurationManagerAppSettingsExpression(key)));
				// Create the if / else statement
				statements.Add(
					new CodeConditionStatement(
						// Create the if condition invoking String.IsNullOrEmpty()
						new CodeMethodInvokeExpression(
							new CodeTypeReferenceExpression(TYPE_STRING),
							METHOD_STRING_ISNULLOREMPTY,
							new CodeVariableReferenceExpression(appSettingValue)),
							// Create the true statement (return default value)
							new CodeStatement[] 
						{ 
							appSettingDefault == string.Empty ? 
							new CodeMethodReturnStatement(new CodeArrayCreateExpression(TYPE_STRING_ARRAY, 0)) :
							new CodeMethodReturnStatement(
								new CodeMethodInvokeExpression(
									new CodePrimitiveExpression(appSettingDefault), 
									METHOD_STRING_SPLIT,
									new CodePrimitiveExpression(separator)))
						},
							// Create the false statement
							new CodeStatement[] 
							{ 
								new CodeMethodReturnStatement(
									new CodeMethodInvokeExpression(
										new CodeVariableReferenceExpression(appSettingValue), 
										METHOD_STRING_SPLIT,
										new CodePrimitiveExpression(separator)))
							}));
			}
			return statements;
		}
		/// <summary>
		/// Get the appSettings from ConfigurationManager
		/// </summary>
		/// <param name="key">The appSetting key</param>
		/// <returns>The CodeExpression</returns>
		private static CodeExpression GetConfigurationManagerAppSettingsExpression(string key)
		{
            return new CodeIndexerExpression(
                new CodePropertyReferenceExpression(new CodeTypeReferenceExpression(TYPE_CONFIGURATIONMANAGER), PROPERTY_CONFIGURATIONMANAGER_APPSETTINGS), 
                new CodePrimitiveExpression(key));
		}
		/// <summary>
		/// Create a connectionString configuration property
		/// The get statement return ConfigurationManager.ConnectionStrings["name"]
		/// </summary>
		/// <param name="xmlConnectionString">The xmlElement containing the "add" node</param>
		/// <returns>The connectionString property</returns>
		private static CodeMemberProperty CreateConnectionStringProperty(XElement xmlConnectionString)
		{
			CodeMemberProperty property = new CodeMemberProperty();
			string propertyName = xmlConnectionString.Attribute("name").Value;
            property.AddDocComment("<summary>", "Gets the ConnectionString " + propertyName, "</summary>", "<value>", "The " + propertyName + " connectionString", "</value>");			
			property.Name = propertyName[0].ToString().ToUpper();
			for (int i = 1; i < propertyName.Length; i++)
			{
				property.Name += char.IsLetterOrDigit(propertyName[i]) ? propertyName[i] : '_';
			}
			property.Type = TYPE_CONNECTIONSTRINGSETTINGS;
			property.Attributes = MemberAttributes.Static | MemberAttributes.Public;
			// Only a get, if the class overwrite a connectionString, this will crash
            property.HasGet = true;
            property.HasSet = false;
			property.GetStatements.Add(
				new CodeMethodReturnStatement(
					new CodeIndexerExpression(PROPERTY_CONFIGURATIONMANAGER_CONNECTIONSTRINGS, 
						new CodePrimitiveExpression(propertyName))));
			return property;
		}
		/// <summary>
		/// Create a CodeMemberMethod for a generic method wich convert a string[] in another 
		/// using a Convert.ChangeType()
		/// <![CDATA[ private static T[] ConvertArray<T>(string[] stringArray) { T[] typedArray = new T[stringArray.Length]; for (int i = 0; i < stringArray.Length; i++) { typedArray[i] = (T)Convert.ChangeType(stringArray[i], typeof(T)); } return typedArray; } ]]>
		/// </summary>
		/// <returns>The CodeMemberMethod generating the code</returns>
		private static CodeMemberMethod CreateConvertArrayMethod()
		{
			CodeMemberMethod method = new CodeMemberMethod();
			method.Name = METHOD_GENERATEDCONFIGURATION_CONVERT_ARRAY;
			method.Attributes = MemberAttributes.Static | MemberAttributes.Private | MemberAttributes.Final;
			method.TypeParameters.Add(new CodeTypeParameter("T"));
            method.AddDocComment("<summary>", "Convert a string array into a defined type array", "</summary>", "<param name=\"stringArray\">The string array to convert.</param>", "<returns>The converted array</returns>");			
			method.ReturnType = TYPE_T_ARRAY;
			string parameter = "stringArray";
			string returnArray = "typedArray";
			method.Parameters.Add(new CodeParameterDeclarationExpression(TYPE_STRING_ARRAY, parameter));
			CodeExpression iVariable = new CodeVariableReferenceExpression("i");
			method.Statements.Add(
				new CodeVariableDeclarationStatement(
					TYPE_T_ARRAY,
					returnArray, 
					new CodeArrayCreateExpression(TYPE_T_ARRAY,
						new CodePropertyReferenceExpression(
							new CodeVariableReferenceExpression(parameter), PROPERTY_ARRAY_LENGTH))));
			method.Statements.Add(
				new CodeIterationStatement(
                    // Initialization
					new CodeVariableDeclarationStatement(TYPE_INT32, "i", new CodePrimitiveExpression(0)),
                    // Test
					new CodeBinaryOperatorExpression(
						iVariable,
						CodeBinaryOperatorType.LessThan,
						new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(parameter), PROPERTY_ARRAY_LENGTH)),
                    // Increment
					new CodeAssignStatement(
						iVariable,
						new CodeBinaryOperatorExpression(
							iVariable,
							CodeBinaryOperatorType.Add,
							new CodePrimitiveExpression(1))),
                    // Statements
					new CodeAssignStatement(
						// typedArray[i]
						new CodeIndexerExpression(new CodeVariableReferenceExpression(returnArray), iVariable),
						// (T)Convert.ChangeType(stringArray[i], typeof(T))
						new CodeCastExpression(
							TYPE_T,
							new CodeMethodInvokeExpression(
								new CodeTypeReferenceExpression(TYPE_CONVERT),
								METHOD_CONVERT_CHANGETYPE,
								new CodeIndexerExpression(new CodeVariableReferenceExpression(parameter), iVariable),
								new CodeTypeOfExpression(TYPE_T)))
					)));
			method.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression(returnArray)));
			return method;
		}
		/// <summary>
		/// Create a Save method for the save of the changes using CodeDom
		/// <![CDATA[ private static void Save(string propertyName, object propertyValue) { SaveAppSetting(propertyName, propertyValue.ToString()); } ]]>
		/// </summary>
		/// <returns>A method allow user to modify Configuration and AppSettings</returns>
		private static CodeMemberMethod CreateSaveMethod(string ownerClassName)
		{
			includeSaveAppSetting = true;
			CodeMemberMethod method = new CodeMemberMethod();
			method.Name = METHOD_GENERATEDCONFIGURATION_SAVE;
			method.Attributes = MemberAttributes.Static | MemberAttributes.Private | MemberAttributes.Final;
            method.AddDocComment("<summary>", "Save the configuration", "</summary>", "<param name=\"propertyName\">The property name.</param>", "<param name=\"propertyValue\">The property value.</param>");						
			string propertyName = "propertyName";
			string propertyValue = "propertyValue";
			method.Parameters.Add(new CodeParameterDeclarationExpression(TYPE_STRING, propertyName));
			method.Parameters.Add(new CodeParameterDeclarationExpression(TYPE_OBJECT, propertyValue));
			CodeExpression propertyNameVariable = new CodeVariableReferenceExpression(propertyName);
			CodeExpression propertyValueVariable = new CodeVariableReferenceExpression(propertyValue);
			method.Statements.Add(new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(ownerClassName), 
					METHOD_GENERATEDCONFIGURATION_SAVE_APPSETTING, 
					propertyNameVariable,
					new CodeMethodInvokeExpression(propertyValueVariable, METHOD_OBJECT_TOSTRING)));	
			return method;
		}
		/// <summary>
		/// Create a Save method for the save of the changes using CodeDom
		/// <![CDATA[ private static void Save<T>(string propertyName, IEnumerable<T> propertyValue, char separator) { string stringValue = string.Empty; for (IEnumerator it = propertyValue.GetEnumerator(); it.MoveNext(); ) { stringValue = stringValue + (it.Current.ToString() + separator); } if (stringValue.Length > 0) { stringValue = stringValue.Remove(stringValue.Length - 1, 1); } SaveAppSetting(propertyName, stringValue); } ]]>
		/// </summary>
		/// <returns>A method allow user to modify Configuration and AppSettings</returns>
		private static CodeMemberMethod CreateSaveIEnumerableMethod(string ownerClassName)
		{
			includeSaveAppSetting = true;
			CodeMemberMethod method = new CodeMemberMethod();
			method.Name = METHOD_GENERATEDCONFIGURATION_SAVE;
			method.Attributes = MemberAttributes.Static | MemberAttributes.Private | MemberAttributes.Final;
			method.TypeParameters.Add(new CodeTypeParameter("T"));
            method.AddDocComment("<summary>", "Save the configuration", "</summary>", "<param name=\"propertyName\">The property name.</param>", "<param name=\"propertyValue\">The property value.</param>", "<param name=\"separator\">The separator used.</param>");			
			string propertyName = "propertyName";
			string stringValue = "stringValue";
			string enumerableValue = "propertyValue";
			string separator = "separator";
			method.Parameters.Add(new CodeParameterDeclarationExpression(TYPE_STRING, propertyName));
			CodeTypeReference enumerableType = new CodeTypeReference("System.Collections.Generic.IEnumerable");
			enumerableType.TypeArguments.Add(TYPE_T);
			method.Parameters.Add(new CodeParameterDeclarationExpression(enumerableType, enumerableValue));
			method.Parameters.Add(new CodeParameterDeclarationExpression(TYPE_CHAR, separator));
			CodeVariableReferenceExpression propertyNameVariable = new CodeVariableReferenceExpression(propertyName);
			CodeVariableReferenceExpression enumerableVariable = new CodeVariableReferenceExpression(enumerableValue);
			CodeVariableReferenceExpression stringValueVariable = new CodeVariableReferenceExpression(stringValue);
			CodeVariableReferenceExpression separatorVariable = new CodeVariableReferenceExpression(separator);
			method.Statements.Add(new CodeVariableDeclarationStatement(TYPE_STRING, stringValue, FIELD_STRING_EMPTY));
			CodeVariableReferenceExpression it = new CodeVariableReferenceExpression("it");
			method.Statements.Add(
				new CodeIterationStatement(
                    // Initialization
					new CodeVariableDeclarationStatement(TYPE_IENUMERATOR, "it",
						new CodeMethodInvokeExpression(enumerableVariable, METHOD_IENUMERATOR_GETENUMERATOR)),
                    // Test
					new CodeMethodInvokeExpression(it, METHOD_IENUMERATOR_MOVENEXT),
                    // Empty
					new CodeSnippetStatement(),
                    // Statements
					new CodeAssignStatement(stringValueVariable,
						new CodeBinaryOperatorExpression(stringValueVariable, 
							CodeBinaryOperatorType.Add, 
							new CodeBinaryOperatorExpression(
								new CodeMethodInvokeExpression(
									new CodePropertyReferenceExpression(it, PROPERTY_IENUMERABLE_CURRENT), METHOD_OBJECT_TOSTRING), 
								CodeBinaryOperatorType.Add,
								separatorVariable))))
			);
			method.Statements.Add(
				new CodeConditionStatement(
					new CodeBinaryOperatorExpression(
						new CodePropertyReferenceExpression(stringValueVariable, PROPERTY_ARRAY_LENGTH),
						CodeBinaryOperatorType.GreaterThan,
						new CodePrimitiveExpression(0)),
					new CodeAssignStatement(stringValueVariable,
						new CodeMethodInvokeExpression(stringValueVariable, METHOD_STRING_REMOVE, 
							new CodeBinaryOperatorExpression(
								new CodePropertyReferenceExpression(stringValueVariable, PROPERTY_ARRAY_LENGTH),
								CodeBinaryOperatorType.Subtract,
								new CodePrimitiveExpression(1)),
							new CodePrimitiveExpression(1)))));
			method.Statements.Add(
				new CodeMethodInvokeExpression(
					new CodeTypeReferenceExpression(ownerClassName),
					METHOD_GENERATEDCONFIGURATION_SAVE_APPSETTING,
					propertyNameVariable,
					stringValueVariable));
			return method;
		}
		/// <summary>
		/// Create a SaveAppSetting method for the save of the changes using CodeDom
		/// <![CDATA[ private static void SaveAppSetting(string propertyName, string propertyValue) { Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None); configuration.AppSettings.Settings[propertyName].Value = propertyValue; configuration.Save(ConfigurationSaveMode.Modified); ConfigurationManager.RefreshSection("appSettings"); } ]]>
		/// </summary>
		/// <returns>A method allow user to modify AppSettings</returns>
		private static CodeMemberMethod CreateSaveAppSettingMethod()
		{
			CodeMemberMethod method = new CodeMemberMethod();
			method.Name = METHOD_GENERATEDCONFIGURATION_SAVE_APPSETTING;
			method.Attributes = MemberAttributes.Final | MemberAttributes.Private | MemberAttributes.Static;
            method.AddDocComment("<summary>", "Save the appSetting", "</summary>", "<param name=\"propertyName\">The property name.</param>", "<param name=\"propertyValue\">The property value.</param>");			
			string propertyName = "propertyName";
			string propertyValue = "propertyValue";
			string configuration = "configuration";
			method.Parameters.Add(new CodeParameterDeclarationExpression(TYPE_STRING, propertyName));				
			method.Parameters.Add(new CodeParameterDeclarationExpression(TYPE_STRING, propertyValue));			
			CodeExpression configurationVariable = new CodeVariableReferenceExpression(configuration);
			CodeExpression propertyNameVariable = new CodeVariableReferenceExpression(propertyName);
			CodeExpression propertyValueVariable = new CodeVariableReferenceExpression(propertyValue);
			method.Statements.Add(
				new CodeVariableDeclarationStatement(TYPE_CONFIGURATION, configuration,
					new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(TYPE_CONFIGURATIONMANAGER),
						METHOD_CONFIGURATIONMANAGER_OPENEXECONFIGURATION, PROPERTY_CONFIGURATIONUSERLEVEL_NONE)));
			method.Statements.Add(
				new CodeAssignStatement(
					new CodePropertyReferenceExpression(
						new CodeIndexerExpression(
							new CodePropertyReferenceExpression(
								new CodePropertyReferenceExpression(configurationVariable, PROPERTY_CONFIGURATIONMANAGER_APPSETTINGS),
								PROPERTY_APPSETTINGS_SETTINGS),
							propertyNameVariable),
						PROPERTY_SETTINGS_VALUE),
					propertyValueVariable));
			method.Statements.Add(new CodeMethodInvokeExpression(configurationVariable, METHOD_CONFIGURATION_SAVE,
				PROPERTY_CONFIGURATIONSAVEMODE_MODIFIED));
			method.Statements.Add(
				new CodeMethodInvokeExpression(
					new CodeTypeReferenceExpression(TYPE_CONFIGURATIONMANAGER),
					METHOD_CONFIGURATIONMANAGER_REFRESHSECTION,
					new CodePrimitiveExpression("appSettings")));
			return method;
		}
		/// <summary>
		/// Get the good provider to generate the code
		/// </summary>
		/// <param name="language">The language to get a CodeProvider</param>
		/// <returns>The proper compiler</returns>
		private static CodeDomProvider GetProvider(AvailableLanguage language)
		{
			CodeDomProvider provider;
			switch (language)
			{
				case AvailableLanguage.CSharp:
					provider = CodeDomProvider.CreateProvider("CSharp");
					break;
				case AvailableLanguage.VisualBasic:
					provider = CodeDomProvider.CreateProvider("VisualBasic");
					break;
				case AvailableLanguage.JScript:
					provider = CodeDomProvider.CreateProvider("JScript");
					break;
				default:
					provider = CodeDomProvider.CreateProvider("CSharp");
					break;
			}
			return provider;
		}
		/// <summary>
		/// Get the convert method (example: Convert.ToBoolean)
		/// </summary>
		/// <param name="type">The type convert</param>
		/// <param name="parameter">The parameter which will be converted</param>
		/// <returns>The convert method invocation</returns>
		private static CodeMethodInvokeExpression GetConvertToMethod(string type, CodeExpression parameter)
		{
			CodeMethodInvokeExpression invokeMethodConvertTo = null;
			switch (type.ToLower())
			{
				case "int":
					invokeMethodConvertTo = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(TYPE_CONVERT), METHOD_CONVERT_TOINT32, parameter);
					break;
				case "bool":
					invokeMethodConvertTo = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(TYPE_CONVERT), METHOD_CONVERT_TOBOOLEAN, parameter);
					break;
				case "decimal":
					invokeMethodConvertTo = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(TYPE_CONVERT), METHOD_CONVERT_TODECIMAL, parameter);
					break;
				case "float":
					invokeMethodConvertTo = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(TYPE_CONVERT), METHOD_CONVERT_TOSINGLE, parameter);
					break;
				case "char":
					invokeMethodConvertTo = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(TYPE_CONVERT), METHOD_CONVERT_TOCHAR, parameter);
					break;
				case "datetime":
					invokeMethodConvertTo = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(TYPE_CONVERT), METHOD_CONVERT_TODATETIME, parameter);
					break;
				case "double":
					invokeMethodConvertTo = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(TYPE_CONVERT), METHOD_CONVERT_TODOUBLE, parameter);
					break;
				case "uint":
					invokeMethodConvertTo = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(TYPE_CONVERT), METHOD_CONVERT_TOUINT32, parameter);
					break;
				default:
					invokeMethodConvertTo = new CodeMethodInvokeExpression(parameter, METHOD_OBJECT_TOSTRING);
					break;
			}
			return invokeMethodConvertTo;
		}
		/// <summary>
		/// Get the CodeTypeReference to T wich represent a type for variables references/declaration
		/// </summary>
		/// <param name="type">The type to get</param>
		/// <param name="isArray">True if the type is an array</param>
		/// <returns>The CodeTypeReference requested</returns>
		private static CodeTypeReference GetTypeReference(string type, bool isArray)
		{
			CodeTypeReference typeReference = null;
			if (isArray)
			{
				switch (type.ToLower())
				{
					case "int":
						typeReference = TYPE_INT32_ARRAY;
						break;
					case "bool":
						typeReference = TYPE_BOOLEAN_ARRAY;
						break;
					case "decimal":
						typeReference = TYPE_DECIMAL_ARRAY;
						break;
					case "float":
						typeReference = TYPE_SINGLE_ARRAY;
						break;
					case "char":
						typeReference = TYPE_CHAR_ARRAY;
						break;
					case "datetime":
						typeReference = TYPE_DATETIME_ARRAY;
						break;
					case "double":
						typeReference = TYPE_DOUBLE_ARRAY;
						break;
					case "uint":
						typeReference = TYPE_UINT32_ARRAY;
						break;
					default:
						typeReference = TYPE_STRING_ARRAY;
						break;
				}
			}
			else
			{
				switch (type.ToLower())
				{
					case "int":
						typeReference = TYPE_INT32;
						break;
					case "bool":
						typeReference = TYPE_BOOLEAN;
						break;
					case "decimal":
						typeReference = TYPE_DECIMAL;
						break;
					case "float":
						typeReference = TYPE_SINGLE;
						break;
					case "char":
						typeReference = TYPE_CHAR;
						break;
					case "datetime":
						typeReference = TYPE_DATETIME;
						break;
					case "double":
						typeReference = TYPE_DOUBLE;
						break;
					case "uint":
						typeReference = TYPE_UINT32;
						break;
					default:
						typeReference = TYPE_STRING;
						break;
				}
			}
			return typeReference;
		}
		/// <summary>
		/// Generate the code using compileunit and a codeprovider
		/// </summary>
		/// <param name="provider">The provider for CodeDom</param>
		/// <param name="compileunit">The compileunit</param>
		/// <param name="applicationName">The application name</param>
		private static string GenerateCode(CodeDomProvider provider, CodeCompileUnit compileunit, string applicationName)
		{
			StringWriter writer = new StringWriter();
			provider.GenerateCodeFromCompileUnit(compileunit, writer, new CodeGeneratorOptions() { BracingStyle = "C" });
			return writer.ToString();
		}
	}
}
