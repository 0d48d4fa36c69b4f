using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Geriatrix3D
{
    //this is not handled by the XNA framework, so we need to create a new class for it outselves,
    //we are using this class for handling cameras, but is pretty generic in the way it handles stuff
    public class MouseState
    {

    }

    /// <summary>
    /// Inside this namespace, Mouse and MouseState resolve to these types rather than XNA's.
    /// GetState always returns a new empty object.
    /// </summary>
    public static class Mouse
    {
        public static MouseState GetState()
        {
            return new MouseState();
        }
    }

    /// <summary>
    /// The camera is a position plus a pitch (updownRot) and a yaw (leftrightRot), in radians. At
    /// zero rotation it looks down -Z with +Y up.
    /// </summary>
    class FPSCamera
    {
        private const float rotationSpeed = 0.005f; 
        public Matrix viewMatrix; 
        public Matrix gunViewMatrix;
        public Matrix projectionMatrix;
        public Vector3 screenShake;
        private Viewport viewPort; 
        public float moveSpeed = 2.0f;  
        //used for speed of movement 
        public float perspective = 1;
        public float cameraSpeed = 1;


        public Vector3 lastPosition;
        //used for storing rotation registered in the class. 
        public float leftrightRot; 
        public float updownRot; 
        //we store the above info in the class so we don't need to pass it back and forth all the time 
        public Vector3 cameraPosition;  
        //our camera position 
        private MouseState originalMouseState;

        public FPSCamera(Viewport viewPort) : this(viewPort, new Vector3(0, 1.0f, 15.0f) , 0, 0) { } 
        //our constructors 

        public FPSCamera(Viewport viewPort, Vector3 startingPos, float lrRot, float udRot) 
        { 
            leftrightRot = lrRot; 
            updownRot = udRot; 
            cameraPosition = startingPos;
        
            this.viewPort = viewPort;  
       

            // PiOver4 is a 45 degree vertical field of view; anything nearer than 0.1 or farther
            // than 1000 is clipped.
            float fieldOfView = MathHelper.PiOver4;
            float nearClipPlane = 0.1f;  
            float farClipPlane = 1000;
            // 3D perspective/camera/FOV setup 
            projectionMatrix = Matrix.CreatePerspectiveFieldOfView(
                fieldOfView *perspective, 
                viewPort.AspectRatio,
                nearClipPlane, 
                farClipPlane); 
            //create projection matrix (what we can see in our view) and initialize heading/pitch 
            UpdateViewMatrix(); 
        } 

        /// <summary>
        /// Only the shoulder buttons are read; the mouse and keyboard states are ignored. Height
        /// moves 0.1 per call along world Y, and holding both buttons cancels out.
        /// </summary>
        public void Update(MouseState currentMouseState, KeyboardState keyState, GamePadState gamePadState) 
        { 

            if (gamePadState.Buttons.LeftShoulder == ButtonState.Pressed)
                cameraPosition.Y -= 0.1f;
            if (gamePadState.Buttons.RightShoulder == ButtonState.Pressed)
                cameraPosition.Y += 0.1f;


            
                UpdateViewMatrix(); 

            
            
            
        }
        public void AddToCameraPosition(Vector3 vectorToAdd) 
        {
            // Pitch is applied before yaw, so the offset follows the full look direction,
            // including any tilt up or down.
            Matrix cameraRotation = Matrix.CreateRotationX(updownRot) * Matrix.CreateRotationY(leftrightRot);

            //we need to rotate it back to the direction we are heading 
            Vector3 rotatedVector = Vector3.Transform(vectorToAdd, cameraRotation);

            // Example: (0, 0, -1) at zero rotation moves the camera 2 units along -Z with the
            // default moveSpeed.
            cameraPosition += moveSpeed * rotatedVector; 
            
            UpdateViewMatrix(); 
        } 
        private void UpdateViewMatrix() 
        { 
            Matrix cameraRotation = Matrix.CreateRotationX(updownRot) * Matrix.CreateRotationY(leftrightRot); 
            //rotation matrix


            Vector3 cameraOriginalTarget = new Vector3(0, 0, -0.5f);

            Vector3 cameraOriginalUpVector = new Vector3(0, 1, 0);


            Vector3 cameraRotatedTarget = Vector3.Transform(cameraOriginalTarget, cameraRotation);

            Vector3 cameraFinalTarget = cameraPosition + cameraRotatedTarget;


            // Rotating up with the same matrix keeps it perpendicular to the view direction, so
            // CreateLookAt never gets a parallel up vector, even at steep pitch.
            Vector3 cameraRotatedUpVector = Vector3.Transform(cameraOriginalUpVector, cameraRotation);


            viewMatrix = Matrix.CreateLookAt(
                cameraPosition, 
                cameraFinalTarget, 

                cameraRotatedUpVector); 
                //calculated our view matrix based on where the camera was moved/placed,
                //current rotation and where we are currently looking
        } 

        /// <summary>
        /// Setting this does not rebuild viewMatrix. The new angle shows only after the next
        /// Update, AddToCameraPosition or Position set, and it is not clamped.
        /// </summary>
        public float UpDownRot 
        { 
            get { return updownRot; } 
            set { updownRot = value; 
            } 
        } 

        public float LeftRightRot 
        { 
            get { return leftrightRot; } 
            set { leftrightRot = value; 
             } 
        } 
        public Matrix ProjectionMatrix
        { 
            get { return projectionMatrix; } 
        }
        public Matrix ViewMatrix 
        { 
            get { return viewMatrix; } 
        }

        public Vector3 Position 
        {
            get { return cameraPosition; } 

            set { 
                cameraPosition = value; 

                UpdateViewMatrix(); 
            } 

        } 

        public Vector3 TargetPosition
        {
            get
            {
            Matrix cameraRotation = Matrix.CreateRotationX(updownRot) * Matrix.CreateRotationY(leftrightRot);

            Vector3 cameraOriginalTarget = new Vector3(0, 0, -1);
            Vector3 cameraRotatedTarget = Vector3.Transform(cameraOriginalTarget, cameraRotation);

            Vector3 cameraFinalTarget = cameraPosition + cameraRotatedTarget;

            return cameraFinalTarget;
            }
        }
        /// <summary>
        /// Unit length and matches the direction viewMatrix looks along.
        /// </summary>
        public Vector3 Forward
        {
            get
            {
                Matrix cameraRotation = Matrix.CreateRotationX(updownRot) * Matrix.CreateRotationY(leftrightRot);

                Vector3 cameraOriginalTarget = new Vector3(0, 0, -1);
                Vector3 cameraRotatedTarget = Vector3.Transform(cameraOriginalTarget, cameraRotation);

                return cameraRotatedTarget;
            }
        }

        public Vector3 SideVector
        {
            get
            {
                Matrix cameraRotation = Matrix.CreateRotationX(updownRot) * Matrix.CreateRotationY(leftrightRot);


                Vector3 cameraOriginalTarget = new Vector3(1, 0, 0);
                Vector3 cameraRotatedTarget = Vector3.Transform(cameraOriginalTarget, cameraRotation);



                return cameraRotatedTarget;
            }
        }

        public Vector3 UpVector
        {
            get
            {
                Matrix cameraRotation = Matrix.CreateRotationX(updownRot) * Matrix.CreateRotationY(leftrightRot);

                Vector3 cameraOriginalTarget = new Vector3(0, 1, 0);
                Vector3 cameraRotatedTarget = Vector3.Transform(cameraOriginalTarget, cameraRotation);

                return cameraRotatedTarget;
            }
        }
    }
}
