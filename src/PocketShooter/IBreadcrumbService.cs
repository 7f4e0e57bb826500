/*
 * Answers whether perks can be installed or fused, on one gear or any, and keeps per-perk seen
 * flags; an Updated event sits beside Update().
 */
using System;

namespace PocketShooter
{
	public interface IBreadcrumbService : IService
	{
		event Action Updated;
		void Update();
		bool CouldInstallOnSpecificGear(SMGear gear);
		bool CouldInstallOnAnyGear();
		bool CouldFuseOnSpecificGear(SMGear gear);
		bool CouldFuseOnAnyGear();
		bool CouldFusePerk(SMPerk perk, SMGear gear);
		bool HasSeenPerk(SMPerk perk);
		bool HasSeenAllPerks();
		bool HasSeenAllPerksFromGear(SMGear gear);
		/// <summary>
		/// The flag is passed explicitly, so this call can also clear the seen state.
		/// </summary>
		void MarkPerkSeen(SMPerk perk, bool hasSeen);
		void ResetGearPerksSeenStatus(SMGear gear);
	}
}
