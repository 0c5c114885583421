/// <summary>
/// What a purchase unlocks. The game sells one product, the full version, which unlocks all.
/// </summary>
public enum ItemType
{
    eAll,
}
