using System.Linq;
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
    /// Plain data for a blood splash: it moves sideways at speed, then falls at fallSpeed once past
    /// its peak.
    /// </summary>
    public class Blood
    {
        public Vector3 position;//position in world space
        public Vector3 convertedPosition;//position in screen space convert using view space and projection space

        public Vector2 origin;
        public float rotation;
        public float scale;

        public Color color;

        public int direction; // left or right of zombie
        public float speed; // how far away from thing will go
        public float fallSpeed; // how fast will fall after peak
    }
}
