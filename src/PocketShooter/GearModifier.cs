/*
 * Stat keys for the float modifier dictionary that IGearDefinition.AddModifiersFromPerk fills.
 * Members run 0 to 34 in declaration order, and many mirror IWeaponDefinition properties, such as
 * shot_interval and ShotIntervalSeconds, or reload and ReloadTimeSeconds.
 */
namespace PocketShooter
{
    public enum GearModifier
    {
        dmg_general,
        dmg_bionic,
        dmg_reptile,
        dmg_droid,
        far_drop_dmg_pct,
        bullets_per_shot,
        shots_per_burst,
        bursts_per_clip,
        shot_interval,
        reload,
        initial_bullets,
        cool_rate,
        cool_rate_min,
        bullet_heat,
        bullet_heat_min,
        unheat_seconds,
        max_heat,
        critical_chance,
        critical_damage_min,
        critical_damage_max,
        speed,
        spray_max_vert,
        spray_min_hor,
        spray_max_hor,
        aoe_range,
        range,
        drop_off_start,
        drop_off_end,
        reduction_base,
        reduction_droid,
        reduction_reptile,
        reduction_bionic,
        shield_value,
        shield_recharge,
        health
    }
}
