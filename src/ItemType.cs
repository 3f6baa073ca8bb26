/// <summary>
/// Kind of an item; no member is read yet.
/// </summary>
public enum ItemType
{
}
