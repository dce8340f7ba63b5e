// Replacement for the TinyJSON library, which NuGet does not serve: the Exclude attribute and the two
// calls the game's save uses. Public fields and properties are written, members marked Exclude are
// left out; the JSON work itself is done by System.Text.Json.
using System;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace TinyJSON
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class Exclude : Attribute
	{
	}

	public static class JSON
	{
		internal static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { LeaveOutExcluded } }
		};

		static void LeaveOutExcluded(JsonTypeInfo info)
		{
			for (int i = info.Properties.Count - 1; i >= 0; i--)
			{
				if (info.Properties[i].AttributeProvider.IsDefined(typeof(Exclude), true))
					info.Properties.RemoveAt(i);
			}
		}

		public static string Dump(object data)
		{
			return JsonSerializer.Serialize(data, data.GetType(), options);
		}

		public static Variant Load(string json)
		{
			return new Variant(json);
		}
	}

	/// <summary>
	/// Loaded JSON text, made into an object on demand.
	/// </summary>
	public class Variant
	{
		readonly string json;

		internal Variant(string json)
		{
			this.json = json;
		}

		public T Make<T>()
		{
			return JsonSerializer.Deserialize<T>(json, JSON.options);
		}
	}
}
