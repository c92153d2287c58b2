// A plain stand-in for the Unity engine's value types: see Object.cs.
namespace UnityEngine
{
	public record struct Vector2 (float x, float y);

	/// <summary>
	/// Here == is exact, unlike Unity's Vector3, whose == also treats nearly equal vectors as
	/// equal.
	/// </summary>
	public record struct Vector3 (float x, float y, float z)
	{
		public static Vector3 right => new (1, 0, 0);

		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public record struct Quaternion (float x, float y, float z, float w)
	{
		public static Quaternion identity => new (0, 0, 0, 1);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		/// <summary>
		/// Turns the vector by the rotation q.
		/// </summary>
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion (v.x, v.y, v.z, 0) * new Quaternion (-q.x, -q.y, -q.z, q.w);
			return new (r.x, r.y, r.z);
		}
	}

	public record struct Color (float r, float g, float b, float a = 1)
	{
		public override string ToString () => $"({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
	}
}
