/*
 * Holds one level number, defaulting to 1, and no other state.
 */
namespace Geriatrix3D
{
    public class SaveData
    {

        public int level = 1;
    }
}
