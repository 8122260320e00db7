/// <summary>
/// The five gate keys as GameManager saves them to and loads them from the local file.
/// </summary>
public struct NormalAccountInfo
{
    public uint GK9;
    public uint GK19;
    public uint GK29;
    public uint GK39;
    public uint GK49;
}
