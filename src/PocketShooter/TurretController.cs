/*
 * Turret controller whose animation table is always empty and newly allocated on each read.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter {

	public class TurretController : BillboardAnimatorController
	{

		public override Dictionary<Enum, Type> AnimationMapping {
			get {
				return new Dictionary<Enum, Type>();
			}
		}
	}
}
