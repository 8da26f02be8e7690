/// <summary>
/// The goods of the store (Package.goodsID).
/// </summary>
public enum GoodsId
{
    NovicePack199,
    NovicePack499,
    skillPack199,
    Stamina699,
    GoldPack199,
    GoldPack499,
    GoldPack999,
    GoldPack1699,
    diamondPack199,
    diamondPack499,
    diamondPack999,
    diamondPack1699
}
