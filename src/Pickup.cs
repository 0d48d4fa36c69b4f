/*
 * Plain data for one collectable item; type has no default and hasBeenPickedUp starts false.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Geriatrix3D
{
    public class Pickup
    {
        public Vector3 position;
        public Vector3 convertedPosition;
        public Vector2 origin;

        public float rotation;
        public float scale;
        public Color color = Color.White;

        public int type;


        public bool hasBeenPickedUp = false;

        /// <summary>
        /// Each pickup carries its own health amount, 25 by default.
        /// </summary>
        public int mediKitHealthValue = 25;
    }
}
