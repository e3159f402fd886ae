/// <summary>
/// An empty class with no fields, methods or constructor of its own.
/// </summary>
public class BaseActivityModel
{
}
