/*
 * Local notification kinds: crafting, Bureau decryption, three ComeBack variants and energy
 * refill.
 */
namespace PocketShooter
{
    public enum LocalNotificationType
    {
        CraftingDone,
        BureauOneDecrypted,
        BureauAllDecrypted,
        ComeBack1d,
        ComeBack3d,
        ComeBack7d,
        EnergyRefilled
    }
}
