// Stand-in for JsonFx.Json's JsonWriterSettings (plain; see README): the converter list is shared with the reader's settings.
namespace JsonFx.Json
{
	public class JsonWriterSettings : JsonReaderSettings
	{
		public bool PrettyPrint;
	}
}
