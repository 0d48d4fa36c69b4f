/*
 * Holds one enemy shot: a world position advanced along Z, a screen-space position, sprite drawing
 * settings, an object type, a per-update speed and the health it removes on a hit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Geriatrix3D
{
    public class ZombieBullet
    {
        public Vector3 position;
        public Vector3 convertedPosition;//position in screen space convert using view space and projection space

        public Vector2 origin;
        public float rotation;
        public float scale;

        public Color color;
        public int objectType;


        public float speed;
        public int damage;
    }
}
