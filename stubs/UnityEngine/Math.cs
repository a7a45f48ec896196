// Stand-in for the Unity engine (UnityEngine): a plain engine that lets the game's scripts run; it renders nothing.
// This file: vectors, math helpers, random numbers, rectangles and colours.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float iX, float iY, float iZ)
		{
			x = iX;
			y = iY;
			z = iZ;
		}

		public Vector3(float iX, float iY) : this(iX, iY, 0f)
		{
		}

		static public Vector3 zero => new Vector3(0f, 0f, 0f);
		static public Vector3 one => new Vector3(1f, 1f, 1f);
		static public Vector3 up => new Vector3(0f, 1f, 0f);
		static public Vector3 left => new Vector3(-1f, 0f, 0f);
		static public Vector3 right => new Vector3(1f, 0f, 0f);
		static public Vector3 forward => new Vector3(0f, 0f, 1f);
		static public Vector3 back => new Vector3(0f, 0f, -1f);

		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => MathF.Sqrt(sqrMagnitude);
		public Vector3 normalized
		{
			get
			{
				float lLength = magnitude;
				return lLength < 1e-5f ? zero : this / lLength;
			}
		}

		public void Normalize()
		{
			this = normalized;
		}

		static public Vector3 Lerp(Vector3 iFrom, Vector3 iTo, float iT)
		{
			iT = Mathf.Clamp01(iT);
			return iFrom + (iTo - iFrom) * iT;
		}

		// Turns the direction spherically and lerps the length.
		static public Vector3 Slerp(Vector3 iFrom, Vector3 iTo, float iT)
		{
			iT = Mathf.Clamp01(iT);
			float lFromLength = iFrom.magnitude, lToLength = iTo.magnitude;
			if (lFromLength < 1e-5f || lToLength < 1e-5f)
				return Lerp(iFrom, iTo, iT);
			Vector3 lFrom = iFrom / lFromLength, lTo = iTo / lToLength;
			float lAngle = MathF.Acos(Math.Clamp(Dot(lFrom, lTo), -1f, 1f));
			float lSin = MathF.Sin(lAngle);
			if (lSin < 1e-5f)
				return Lerp(iFrom, iTo, iT);
			Vector3 lDirection = lFrom * (MathF.Sin((1f - iT) * lAngle) / lSin) + lTo * (MathF.Sin(iT * lAngle) / lSin);
			return lDirection * Mathf.Lerp(lFromLength, lToLength, iT);
		}

		static public float Distance(Vector3 iA, Vector3 iB) => (iA - iB).magnitude;

		static public float Angle(Vector3 iFrom, Vector3 iTo)
		{
			float lLengths = iFrom.magnitude * iTo.magnitude;
			if (lLengths < 1e-10f)
				return 0f;
			return MathF.Acos(Math.Clamp(Dot(iFrom, iTo) / lLengths, -1f, 1f)) * 180f / MathF.PI;
		}

		static public float Dot(Vector3 iA, Vector3 iB) => iA.x * iB.x + iA.y * iB.y + iA.z * iB.z;

		static public Vector3 Cross(Vector3 iA, Vector3 iB) => new Vector3(iA.y * iB.z - iA.z * iB.y, iA.z * iB.x - iA.x * iB.z, iA.x * iB.y - iA.y * iB.x);

		static public Vector3 operator +(Vector3 iA, Vector3 iB) => new Vector3(iA.x + iB.x, iA.y + iB.y, iA.z + iB.z);
		static public Vector3 operator -(Vector3 iA, Vector3 iB) => new Vector3(iA.x - iB.x, iA.y - iB.y, iA.z - iB.z);
		static public Vector3 operator -(Vector3 iA) => new Vector3(-iA.x, -iA.y, -iA.z);
		static public Vector3 operator *(Vector3 iA, float iD) => new Vector3(iA.x * iD, iA.y * iD, iA.z * iD);
		static public Vector3 operator *(float iD, Vector3 iA) => iA * iD;
		static public Vector3 operator /(Vector3 iA, float iD) => new Vector3(iA.x / iD, iA.y / iD, iA.z / iD);
		static public bool operator ==(Vector3 iA, Vector3 iB) => (iA - iB).sqrMagnitude < 1e-10f;
		static public bool operator !=(Vector3 iA, Vector3 iB) => !(iA == iB);

		public override bool Equals(object iOther) => iOther is Vector3 lOther && x == lOther.x && y == lOther.y && z == lOther.z;
		public override int GetHashCode() => HashCode.Combine(x, y, z);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float iX, float iY)
		{
			x = iX;
			y = iY;
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
	}

	static public class Mathf
	{
		static public float Lerp(float iA, float iB, float iT) => iA + (iB - iA) * Clamp01(iT);
		static public float Sqrt(float iValue) => MathF.Sqrt(iValue);
		static public float Abs(float iValue) => MathF.Abs(iValue);
		static public int Abs(int iValue) => Math.Abs(iValue);
		static public float MoveTowards(float iCurrent, float iTarget, float iMaxDelta) => Abs(iTarget - iCurrent) <= iMaxDelta ? iTarget : iCurrent + MathF.Sign(iTarget - iCurrent) * iMaxDelta;
		static public float Clamp01(float iValue) => iValue < 0f ? 0f : (iValue > 1f ? 1f : iValue);
	}

	static public class Random
	{
		static private System.Random m_rRandom = new System.Random();

		// 2^24 + 1 evenly spaced steps, both ends included.
		static public float Range(float iMin, float iMax) => iMin + m_rRandom.Next(0, 16777217) / 16777216f * (iMax - iMin);
	}

	public enum Space
	{
		World,
		Self
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float iX, float iY, float iWidth, float iHeight)
		{
			x = iX;
			y = iY;
			width = iWidth;
			height = iHeight;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float iR, float iG, float iB, float iA)
		{
			r = iR;
			g = iG;
			b = iB;
			a = iA;
		}
	}
}
