// Stand-in for the Opencoding in-game debug console: runs typed command lines against the [CommandHandler] methods.
using System;
using System.Globalization;
using System.Reflection;
using Opencoding.CommandHandlerSystem;
using UnityEngine;

namespace Opencoding.Console
{
	public static class DebugConsole
	{
		public static bool IsVisible { get; private set; }

		/// <summary>
		/// Runs a line such as "TotalCoins 500": the first word names a static [CommandHandler] method of
		/// the loaded code (case-insensitive), the other words are its arguments (a last string parameter
		/// takes the rest of the line). An unknown command or a bad or missing argument prints why and
		/// runs nothing; an exception the command throws is printed too.
		/// </summary>
		public static bool RunCommand(string line)
		{
			string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				return false;
			}
			MethodInfo method = FindCommand(words[0]);
			if (method == null)
			{
				return Fail("unknown command: " + words[0]);
			}
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				ParameterInfo p = parameters[i];
				if (i + 1 >= words.Length)
				{
					if (!p.IsOptional)
					{
						return Fail(words[0] + ": missing argument " + p.Name + " (" + p.ParameterType.Name + ")");
					}
					args[i] = p.DefaultValue;
				}
				else if (p.ParameterType == typeof(string) && i == parameters.Length - 1)
				{
					args[i] = string.Join(" ", words, i + 1, words.Length - i - 1);
				}
				else if (!TryConvert(words[i + 1], p.ParameterType, out args[i]))
				{
					return Fail(words[0] + ": bad argument " + p.Name + " (" + p.ParameterType.Name + "): " + words[i + 1]);
				}
			}
			if (words.Length - 1 > parameters.Length && !(parameters.Length > 0 && parameters[parameters.Length - 1].ParameterType == typeof(string)))
			{
				return Fail(words[0] + ": too many arguments");
			}
			try
			{
				method.Invoke(null, args);
			}
			catch (TargetInvocationException e)
			{
				// A command that throws is reported, as the console does, and the game goes on.
				return Fail(words[0] + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
			return true;
		}

		static bool Fail(string why)
		{
			Engine.Report("[console] " + why);
			return false;
		}

		static MethodInfo FindCommand(string name)
		{
			string stubs = typeof(CommandHandlerAttribute).Assembly.GetName().Name;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.GetName().Name != stubs && Array.Find(assembly.GetReferencedAssemblies(), a => a.Name == stubs) == null)
				{
					continue;
				}
				foreach (Type type in assembly.GetTypes())
				{
					foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
					{
						CommandHandlerAttribute attribute = method.GetCustomAttribute<CommandHandlerAttribute>();
						if (attribute != null && string.Equals(attribute.Name ?? method.Name, name, StringComparison.OrdinalIgnoreCase))
						{
							return method;
						}
					}
				}
			}
			return null;
		}

		static bool TryConvert(string word, Type type, out object value)
		{
			value = null;
			if (type == typeof(string))
			{
				value = word;
			}
			else if (type == typeof(int))
			{
				int i;
				if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) value = i;
			}
			else if (type == typeof(float))
			{
				float f;
				if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) value = f;
			}
			else if (type == typeof(bool))
			{
				bool b;
				if (bool.TryParse(word, out b)) value = b;
				else if (word == "1" || word == "0") value = word == "1";
			}
			else if (type.IsEnum)
			{
				foreach (string enumName in Enum.GetNames(type))
				{
					if (string.Equals(enumName, word, StringComparison.OrdinalIgnoreCase)) value = Enum.Parse(type, enumName);
				}
			}
			return value != null;
		}
	}
}
