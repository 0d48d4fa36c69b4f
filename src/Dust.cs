using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Geriatrix3D
{
    /// <summary>
    /// Plain data for a dust particle; speed is a per-frame velocity vector, not a scalar.
    /// </summary>
    public class Dust
    {
        public Vector3 position;//position in world space
        public Vector3 convertedPosition;//position in screen space convert using view space and projection space
        public Vector2 origin;
        public float rotation;
        public float scale;

        public Color color;
        public Vector3 speed; // overall direction of particle until it dies, continually increased over duration of life
        public int type; // corresponding to level 1 ,2, 3, 4
    }
}
