/*
 * Small helpers for random numbers from Unity's generator and for a BinaryFormatter round trip
 * through a MemoryStream.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class Util {
	// min and max both included
	public static int Rand(int min, int max) {
		// Unity's int Range leaves out max, so the +1 includes it: Rand(1, 3) gives 1, 2 or 3.
		return UnityEngine.Random.Range(min, max + 1);
	}

	public static float RandFloat(float min, float max) {
		return UnityEngine.Random.Range(min, max);
	}

	public static MemoryStream SerializeToStream(object o) {
		MemoryStream stream = new MemoryStream();
		new BinaryFormatter().Serialize(stream, o);
		// The stream is returned positioned at its end; DeserializeFromStream seeks back to 0
		// itself.
		return stream;
	}

	public static object DeserializeFromStream(MemoryStream stream) {
		stream.Seek(0, SeekOrigin.Begin);
		return new BinaryFormatter().Deserialize(stream);
	}

	public static T Parse<T>(string value) {
		// Matching ignores case; an unknown name throws.
		return (T)Enum.Parse(typeof(T), value, true);
	}
}
