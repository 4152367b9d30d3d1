/// <summary>
/// Declares an empty internal class that holds no fields or methods.
/// </summary>
internal class CTestManaged
{
}
