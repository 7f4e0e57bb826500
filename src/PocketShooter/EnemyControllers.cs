/*
 * Declares eight enemy controller variants of PlayerControllerGeneric that differ only in the
 * AnimationMapping they return, a table from AnimationType to the animation class used for it.
 * Five variants map nine types, including Aim to AimAnimationGeneric. The three melee variants map
 * only Die, Idle, Melee and Run. Each getter builds a new dictionary on every access, so a caller
 * that edits the returned table changes no other caller's copy.
 */
namespace PocketShooter {
	/// <summary>
	/// Maps all nine types, giving aim, fire, reload, cover and hit reactions besides melee and
	/// run.
	/// </summary>
	public class SmallEnemyController : PlayerControllerGeneric
	{
		public override System.Collections.Generic.Dictionary<System.Enum, System.Type> AnimationMapping {
			get {
				// Dictionary.Add throws on a repeated key, so each AnimationType may appear only
				// once per table.
				System.Collections.Generic.Dictionary<System.Enum, System.Type> dictionary = new System.Collections.Generic.Dictionary<System.Enum, System.Type> ();
				dictionary.Add (AnimationType.Aim, typeof(AimAnimationGeneric));
				dictionary.Add (AnimationType.Cover, typeof(CoverAnimation));
				dictionary.Add (AnimationType.Die, typeof(DieAnimation));
				dictionary.Add (AnimationType.Fire, typeof(FireAnimation));
				dictionary.Add (AnimationType.GetHit, typeof(GetHitAnimation));
				dictionary.Add (AnimationType.Idle, typeof(IdleAnimation));
				dictionary.Add (AnimationType.Melee, typeof(MeleeAnimation));
				dictionary.Add (AnimationType.Reload, typeof(ReloadAnimation));
				dictionary.Add (AnimationType.Run, typeof(RunAnimation));
				return dictionary;
			}
		}
	}

	/// <summary>
	/// Uses the same nine-entry table as SmallEnemyController; the two are kept as separate types.
	/// </summary>
	public class SmallEnemyDroidController : PlayerControllerGeneric
	{
		public override System.Collections.Generic.Dictionary<System.Enum, System.Type> AnimationMapping {
			get {
				System.Collections.Generic.Dictionary<System.Enum, System.Type> dictionary = new System.Collections.Generic.Dictionary<System.Enum, System.Type> ();
				dictionary.Add (AnimationType.Aim, typeof(AimAnimationGeneric));
				dictionary.Add (AnimationType.Cover, typeof(CoverAnimation));
				dictionary.Add (AnimationType.Die, typeof(DieAnimation));
				dictionary.Add (AnimationType.Fire, typeof(FireAnimation));
				dictionary.Add (AnimationType.GetHit, typeof(GetHitAnimation));
				dictionary.Add (AnimationType.Idle, typeof(IdleAnimation));
				dictionary.Add (AnimationType.Melee, typeof(MeleeAnimation));
				dictionary.Add (AnimationType.Reload, typeof(ReloadAnimation));
				dictionary.Add (AnimationType.Run, typeof(RunAnimation));
				return dictionary;
			}
		}
	}

	/// <summary>
	/// Melee-only table with four entries; with no GetHit entry, this variant has no hit reaction
	/// animation mapped.
	/// </summary>
	public class SmallEnemyMeleeBionicController : PlayerControllerGeneric
	{
		public override System.Collections.Generic.Dictionary<System.Enum, System.Type> AnimationMapping {
			get {
				System.Collections.Generic.Dictionary<System.Enum, System.Type> dictionary = new System.Collections.Generic.Dictionary<System.Enum, System.Type> ();
				dictionary.Add (AnimationType.Die, typeof(DieAnimation));
				dictionary.Add (AnimationType.Idle, typeof(IdleAnimation));
				dictionary.Add (AnimationType.Melee, typeof(MeleeAnimation));
				dictionary.Add (AnimationType.Run, typeof(RunAnimation));
				return dictionary;
			}
		}
	}

	/// <summary>
	/// Uses the same four-entry melee table as SmallEnemyMeleeBionicController.
	/// </summary>
	public class SmallEnemyMeleeController : PlayerControllerGeneric
	{
		/// <summary>
		/// A type left out here, such as Aim or Reload, has no animation class for this controller.
		/// </summary>
		public override System.Collections.Generic.Dictionary<System.Enum, System.Type> AnimationMapping {
			get {
				System.Collections.Generic.Dictionary<System.Enum, System.Type> dictionary = new System.Collections.Generic.Dictionary<System.Enum, System.Type> ();
				dictionary.Add (AnimationType.Die, typeof(DieAnimation));
				dictionary.Add (AnimationType.Idle, typeof(IdleAnimation));
				dictionary.Add (AnimationType.Melee, typeof(MeleeAnimation));
				dictionary.Add (AnimationType.Run, typeof(RunAnimation));
				return dictionary;
			}
		}
	}

	/// <summary>
	/// Third variant sharing the four-entry melee table.
	/// </summary>
	public class SmallEnemyMeleeDroidController : PlayerControllerGeneric
	{
		public override System.Collections.Generic.Dictionary<System.Enum, System.Type> AnimationMapping {
			get {
				// Die, Idle, Melee and Run are the only animations this controller maps.
				System.Collections.Generic.Dictionary<System.Enum, System.Type> dictionary = new System.Collections.Generic.Dictionary<System.Enum, System.Type> ();
				dictionary.Add (AnimationType.Die, typeof(DieAnimation));
				dictionary.Add (AnimationType.Idle, typeof(IdleAnimation));
				dictionary.Add (AnimationType.Melee, typeof(MeleeAnimation));
				dictionary.Add (AnimationType.Run, typeof(RunAnimation));
				return dictionary;
			}
		}
	}

	/// <summary>
	/// Nine-entry ranged table, identical to SmallEnemyController's.
	/// </summary>
	public class StandardEnemyBionicController : PlayerControllerGeneric
	{
		public override System.Collections.Generic.Dictionary<System.Enum, System.Type> AnimationMapping {
			get {
				// Entries are added in alphabetical order of type name; the order has no effect on
				// dictionary lookups.
				System.Collections.Generic.Dictionary<System.Enum, System.Type> dictionary = new System.Collections.Generic.Dictionary<System.Enum, System.Type> ();
				dictionary.Add (AnimationType.Aim, typeof(AimAnimationGeneric));
				dictionary.Add (AnimationType.Cover, typeof(CoverAnimation));
				dictionary.Add (AnimationType.Die, typeof(DieAnimation));
				dictionary.Add (AnimationType.Fire, typeof(FireAnimation));
				dictionary.Add (AnimationType.GetHit, typeof(GetHitAnimation));
				dictionary.Add (AnimationType.Idle, typeof(IdleAnimation));
				dictionary.Add (AnimationType.Melee, typeof(MeleeAnimation));
				dictionary.Add (AnimationType.Reload, typeof(ReloadAnimation));
				dictionary.Add (AnimationType.Run, typeof(RunAnimation));
				return dictionary;
			}
		}
	}

	/// <summary>
	/// Standard ranged enemy with the full nine-entry table.
	/// </summary>
	public class StandardEnemyController : PlayerControllerGeneric
	{
		/// <summary>
		/// Returns a freshly built table on each read, so every read allocates a new dictionary.
		/// </summary>
		public override System.Collections.Generic.Dictionary<System.Enum, System.Type> AnimationMapping {
			get {
				System.Collections.Generic.Dictionary<System.Enum, System.Type> dictionary = new System.Collections.Generic.Dictionary<System.Enum, System.Type> ();
				dictionary.Add (AnimationType.Aim, typeof(AimAnimationGeneric));
				dictionary.Add (AnimationType.Cover, typeof(CoverAnimation));
				dictionary.Add (AnimationType.Die, typeof(DieAnimation));
				dictionary.Add (AnimationType.Fire, typeof(FireAnimation));
				dictionary.Add (AnimationType.GetHit, typeof(GetHitAnimation));
				dictionary.Add (AnimationType.Idle, typeof(IdleAnimation));
				dictionary.Add (AnimationType.Melee, typeof(MeleeAnimation));
				dictionary.Add (AnimationType.Reload, typeof(ReloadAnimation));
				dictionary.Add (AnimationType.Run, typeof(RunAnimation));
				return dictionary;
			}
		}
	}

	/// <summary>
	/// Droid variant of the standard enemy; its table matches StandardEnemyController's entry for
	/// entry.
	/// </summary>
	public class StandardEnemyDroidController : PlayerControllerGeneric
	{
		public override System.Collections.Generic.Dictionary<System.Enum, System.Type> AnimationMapping {
			get {
				System.Collections.Generic.Dictionary<System.Enum, System.Type> dictionary = new System.Collections.Generic.Dictionary<System.Enum, System.Type> ();
				// Aim resolves to AimAnimationGeneric here, unlike UnitController's mapping, which
				// uses AimAnimation.
				dictionary.Add (AnimationType.Aim, typeof(AimAnimationGeneric));
				dictionary.Add (AnimationType.Cover, typeof(CoverAnimation));
				dictionary.Add (AnimationType.Die, typeof(DieAnimation));
				dictionary.Add (AnimationType.Fire, typeof(FireAnimation));
				dictionary.Add (AnimationType.GetHit, typeof(GetHitAnimation));
				dictionary.Add (AnimationType.Idle, typeof(IdleAnimation));
				dictionary.Add (AnimationType.Melee, typeof(MeleeAnimation));
				dictionary.Add (AnimationType.Reload, typeof(ReloadAnimation));
				dictionary.Add (AnimationType.Run, typeof(RunAnimation));
				return dictionary;
			}
		}
	}
}
