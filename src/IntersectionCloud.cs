/*
 * Holds one cloud's 2D position, rotation, scale, integer speed and type, drawn white about origin
 * (300, 300) by default.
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
    public class IntersectionCloud
    {
        public Vector2 position;
        public float rotation;
        public float scale;
        public int speed;
        public int type; //1 = normal, 2 = fast, 3 = slow, 4=no cloud, 5=rain, 6=red cloud
        public Vector2 origin = new Vector2(300, 300);

        public Color color = Color.White;
    }

}
