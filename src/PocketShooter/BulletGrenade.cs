namespace PocketShooter
{
    /// <summary>
    /// A grenade: it blasts like a rocket, but is thrown along the heading it was spawned with and
    /// falls under gravity.
    /// </summary>
    public class BulletGrenade : BulletRocket
    {
        public BulletGrenade()
        {
            _isGrenade = true;
        }

        public override void Init(Weapon weapon, bool isCritical, string attackerID = "", int burstID = -1)
        {
            base.Init(weapon, isCritical, attackerID, burstID);

            rigidbody.useGravity = true;
            rigidbody.velocity = _transform.forward * _weaponDefinition.Speed;
        }
    }
}
