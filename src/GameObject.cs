using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpaceGame
{
    /// <summary>
    /// Plain data record shared by the ship, terrain, missiles and enemies, whose fields callers
    /// change directly. Vector3 is a struct, so assigning one of these fields copies it.
    /// </summary>
    public class GameObject
    {
        /// <summary>
        /// Gameobject model.
        /// </summary>
        public Model model;
        /// <summary>
        /// all-puprope true bool.
        /// </summary>
        public bool alive;
        /// <summary>
        /// inteant being in a state of partical death.
        /// </summary>
        public bool dieing;
        /// <summary>
        /// 3 Vector designed to represent position.
        /// </summary>
        public Vector3 position = Vector3.Zero;
        /// <summary>
        /// 3 Vector to represent Rotation.
        /// </summary>
        public Vector3 rotation = Vector3.Zero;
        /// <summary>
        /// float to represent Scale.
        /// </summary>
        public float scale = 1;

        /// <summary>
        /// Velocity. 
        /// </summary>
        public Vector3 velocity = Vector3.Zero;
    }//GameObject object

    /// <summary>
    /// Follows only modelReference's position, not its rotation.
    /// </summary>
    public class Camera
    {
        /// <summary>
        /// Model that camera is following.
        /// </summary>
        
        public GameObject modelReference;

        /// <summary>
        /// Only "3rdPerson" is told apart; any other value uses the close offset.
        /// </summary>
        public string CameraType = "";

        //The view angle   
        public float viewAngle = MathHelper.ToRadians(90);
        
        //Where xna cut off view field.
        public float nearClip = 10;
        //Where xna stops seeing.
        public float farClip = 800000;

        /// <summary>
        /// Default of 4:3, which Game1 overwrites with the viewport ratio.
        /// </summary>
        public float aspectRatio = 4.0f / 3.0f;

        /// <summary>
        /// Built fresh on each call from the public fields, so changes to them apply on the next
        /// draw.
        /// </summary>
        public Matrix CameraProj()
        {
            // gets projection matrix. 
            return Matrix.CreatePerspectiveFieldOfView(viewAngle, aspectRatio, nearClip, farClip);
        }
    

    /// <summary>
    /// For "3rdPerson" the offset (0, -1.25, 500) rotated 90° about X becomes (0, -500, -1.25). The
    /// camera then sits 500 above the model and aims 500 below it, and the small Z part keeps the
    /// view direction off the up vector.
    /// </summary>
    public Matrix TransformedView(string CameraType)
        {
            //Hold our normal position.
            Vector3 lookAtOffset;
           
            //Different position if different camera.
            if (CameraType == "3rdPerson")
            {
                //Where the camera will be in regards to player.
                lookAtOffset = (new Vector3(0.0f, 1.25f, -500.0f) * -1);
            }
            else
            {
                 lookAtOffset = (new Vector3(0.0f, 0.01f, -0.01f) * -1);
            }
                
            // Create a matrix that will rotate our positions
            Matrix transformationMatrix = Matrix.CreateRotationX(MathHelper.ToRadians(90));
            
            //Apply the rotation matrix to the positions of the camera
            Vector3 transformedReference = Vector3.Transform(lookAtOffset, transformationMatrix);

            //Add position withe rotation to model position to get our camera position
            Vector3 cameraPosition = modelReference.position - transformedReference;

            // Calcute world space position that the camera will be looking
            Vector3 cameraLookAtVector = modelReference.position + transformedReference;

            //Build our ability to view through matrix
            return Matrix.CreateLookAt(cameraPosition, cameraLookAtVector, new Vector3(0,1,0));
        }


        //Constructor for camera object.

        public Camera()
        {
        }
    }
}
