// Stand-in for the XNA Framework: its math types, handing the work to System.Numerics, whose
// Matrix4x4 has XNA's row-vector, right-handed conventions.
using System;
using System.Numerics;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One }

    /// <summary>
    /// Carries nothing in this stub, whereas XNA's GameTime reports elapsed and total time.
    /// </summary>
    public class GameTime { }

    public struct Point
    {
        public int X, Y;
        public Point(int x, int y) { X = x; Y = y; }
    }

    public struct Rectangle
    {
        public int X, Y, Width, Height;
        public Rectangle(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }
    }

    public struct Vector2
    {
        public float X, Y;
        public static Vector2 Zero => new Vector2(0, 0);
        public Vector2(float x, float y) { X = x; Y = y; }
    }

    public struct Vector3
    {
        public float X, Y, Z;
        public static Vector3 Zero => new Vector3(0, 0, 0);
        public static Vector3 Backward => new Vector3(0, 0, 1);
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
        internal Vector3(System.Numerics.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal System.Numerics.Vector3 Numerics => new System.Numerics.Vector3(X, Y, Z);

        public float Length() => Numerics.Length();
        public static Vector3 Normalize(Vector3 v) => new Vector3(System.Numerics.Vector3.Normalize(v.Numerics));
        public static Vector3 Transform(Vector3 v, Matrix m) => new Vector3(System.Numerics.Vector3.Transform(v.Numerics, m.Value));
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.Numerics + b.Numerics);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.Numerics - b.Numerics);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.Numerics * f);
    }

    public struct Matrix
    {
        internal Matrix4x4 Value;
        Matrix(Matrix4x4 value) { Value = value; }

        public static Matrix CreateScale(float scale) => new Matrix(Matrix4x4.CreateScale(scale));
        public static Matrix CreateRotationX(float radians) => new Matrix(Matrix4x4.CreateRotationX(radians));
        public static Matrix CreateRotationY(float radians) => new Matrix(Matrix4x4.CreateRotationY(radians));
        public static Matrix CreateRotationZ(float radians) => new Matrix(Matrix4x4.CreateRotationZ(radians));
        public static Matrix CreateTranslation(Vector3 position) => new Matrix(Matrix4x4.CreateTranslation(position.Numerics));
        public static Matrix CreateTranslation(float x, float y, float z) => new Matrix(Matrix4x4.CreateTranslation(x, y, z));
        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float near, float far) =>
            new Matrix(Matrix4x4.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, near, far));
        public static Matrix CreateLookAt(Vector3 position, Vector3 target, Vector3 up) =>
            new Matrix(Matrix4x4.CreateLookAt(position.Numerics, target.Numerics, up.Numerics));
        public static Matrix operator *(Matrix a, Matrix b) => new Matrix(a.Value * b.Value);
    }

    public static class MathHelper
    {
        public static float ToRadians(float degrees) => degrees * MathF.PI / 180;
        public static float Lerp(float value1, float value2, float amount) => value1 + (value2 - value1) * amount;
    }

    public struct BoundingSphere
    {
        public Vector3 Center;
        public float Radius;
        public bool Intersects(BoundingSphere sphere) => (Center - sphere.Center).Length() <= Radius + sphere.Radius;
    }
}
