// Stand-in for the JSON reader bundled with a pathfinding asset: its one call, handed on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace Pathfinding.Serialization.JsonFx {

public static class JsonReader {
	public static T Deserialize<T>(string json) => JsonConvert.DeserializeObject<T>(json);
}
}
