/*
 * Plain data for one text message, with 3D and converted positions plus 2D drawing values.
 */
using Microsoft.Xna.Framework;

namespace Geriatrix3D
{
    public class Message
    {
        public Vector3 position;
        public Vector3 convertedPosition;
        public Vector2 origin;

        public float rotation;
        public float scale;

        public Color color = Color.White;

        public string message;
    }
}
