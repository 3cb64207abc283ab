/// <summary>
/// Maps building kinds to fixed integer codes; the values are not consecutive.
/// </summary>
public class UI_Building
{
    public enum eBuilding
    {
        COMMAND = 8,
        PORT = 9,
        SHIPYARD = 12,
        BUSINESS = 13,
        RESEARCHLAB = 14,
        REPAIR = 18,
        BATTLECENTER = 21,
        RADAR = 23,
    }
}
