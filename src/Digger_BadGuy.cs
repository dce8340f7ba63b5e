/// <summary>
/// An enemy's Digger.
/// </summary>
public class Digger_BadGuy : Digger
{
}
