// The game's callback types.
public class CDelegate
{
	public delegate void VoidNoneArg();
	public delegate void voidStringArg(string arg);
}
