// Stand-in for LitJson (LitJson): the scripts only write `using LitJson;`, so the namespace holds one empty type.
namespace LitJson
{
	public static class JsonMapper
	{
	}
}
