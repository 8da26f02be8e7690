/// <summary>
/// The values an upgrade changes; the name is also the text key of the value's label.
/// </summary>
public enum UpgradeType
{
    LEVEL,
    HP,
    BULLET,
    DAMAGE,
    ENERGY_COST,
    MP_COST,
    RANGE,
    LIMIT_OF_USE,
    EVENT_RATE
}
