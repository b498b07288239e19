// Stand-in for the Opencoding console's command attributes.
using System;

namespace Opencoding.CommandHandlerSystem
{
	/// <summary>Marks a static method as a console command (named after the method unless Name is given).</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class CommandHandlerAttribute : Attribute
	{
		public string Name { get; set; }
		public string Description { get; set; }
	}

	/// <summary>Names the static method that lists completions for a parameter.</summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public class AutocompleteAttribute : Attribute
	{
		public AutocompleteAttribute(Type type, string methodName)
		{
		}
	}
}
