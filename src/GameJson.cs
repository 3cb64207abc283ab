/*
 * Thin static wrapper over LitJson's JsonMapper for serializing objects and parsing JSON.
 */
using LitJson;

public class GameJson
{
    public static string ToJson(object obj)
	{
		return JsonMapper.ToJson (obj);
	}

    public static T ToObject<T>( string json )
	{
		return JsonMapper.ToObject<T> (json);
	}
}
