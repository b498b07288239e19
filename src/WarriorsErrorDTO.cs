/*
 * Error body from the server, with JsonFx mapping the JSON keys error, title and details onto the
 * three properties.
 */
using UnityEngine;

public class WarriorsErrorDTO
{
	public WarriorsErrorDTO()
	{
	}

	[JsonFx.Json.JsonName("error")]
	public string Error { get; set; }

	[JsonFx.Json.JsonName("title")]
	public string Title { get; set; }

	[JsonFx.Json.JsonName("details")]
	public string Details { get; set; }


	public override string ToString ()
	{
		return string.Format ("[WarriorsErrorDTO: Error={0}, Title={1}, Details={2}]", Error, Title, Details);
	}

}
