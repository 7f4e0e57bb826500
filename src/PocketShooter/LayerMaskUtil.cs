using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// The layer masks the game tests against, built from the layer names of Layers.
    /// </summary>
    public static class LayerMaskUtil
    {
        public static readonly int ENEMY = LayerMask.GetMask(Layers.ENEMY);
        public static readonly int PLAYER = LayerMask.GetMask(Layers.PLAYER);
        public static readonly int TERRAIN = LayerMask.GetMask(Layers.TERRAIN);
        public static readonly int ENEMY_BUILDING = LayerMask.GetMask(Layers.ENEMY, Layers.BUILDING);
        public static readonly int PLAYER_BUILDING = LayerMask.GetMask(Layers.PLAYER, Layers.BUILDING);
        public static readonly int PLAYER_ENEMY = LayerMask.GetMask(Layers.PLAYER, Layers.ENEMY);
    }
}
