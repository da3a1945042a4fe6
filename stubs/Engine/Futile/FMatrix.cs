// Stand-in for FMatrix (Futile framework): a 2D affine matrix used for node transforms.
using System;
using UnityEngine;

public class FMatrix
{
	// x' = a*x + c*y + tx, y' = b*x + d*y + ty
	public float a = 1f;
	public float b = 0f;
	public float c = 0f;
	public float d = 1f;
	public float tx = 0f;
	public float ty = 0f;

	public FMatrix()
	{
	}

	internal void ResetToIdentity()
	{
		a = 1f; b = 0f; c = 0f; d = 1f; tx = 0f; ty = 0f;
	}

	// A node's local transform: scale, then rotate clockwise by rotationDegrees, then move to x,y
	internal void SetScaleThenRotate(float x, float y, float scaleX, float scaleY, float rotationDegrees)
	{
		float radians = -rotationDegrees * Mathf.Deg2Rad;
		float sin = (float)Math.Sin(radians);
		float cos = (float)Math.Cos(radians);
		a = scaleX * cos;
		b = scaleX * sin;
		c = -scaleY * sin;
		d = scaleY * cos;
		tx = x;
		ty = y;
	}

	// Rotate counter-clockwise by rotationRadians, then scale, then move to x,y
	public void SetRotateThenScale(float x, float y, float scaleX, float scaleY, float rotationRadians)
	{
		float sin = (float)Math.Sin(rotationRadians);
		float cos = (float)Math.Cos(rotationRadians);
		a = scaleX * cos;
		b = scaleY * sin;
		c = -scaleX * sin;
		d = scaleY * cos;
		tx = x;
		ty = y;
	}

	internal void CopyValues(FMatrix other)
	{
		a = other.a; b = other.b; c = other.c; d = other.d; tx = other.tx; ty = other.ty;
	}

	// this = parent * local (local applied first)
	internal void ConcatAndCopyValues(FMatrix parent, FMatrix local)
	{
		float na = parent.a * local.a + parent.c * local.b;
		float nb = parent.b * local.a + parent.d * local.b;
		float nc = parent.a * local.c + parent.c * local.d;
		float nd = parent.b * local.c + parent.d * local.d;
		float ntx = parent.a * local.tx + parent.c * local.ty + parent.tx;
		float nty = parent.b * local.tx + parent.d * local.ty + parent.ty;
		a = na; b = nb; c = nc; d = nd; tx = ntx; ty = nty;
	}

	internal void InvertAndCopyValues(FMatrix other)
	{
		float det = other.a * other.d - other.b * other.c;
		if (det == 0f)
		{
			ResetToIdentity();
			tx = -other.tx;
			ty = -other.ty;
			return;
		}
		float inv = 1f / det;
		float na = other.d * inv;
		float nb = -other.b * inv;
		float nc = -other.c * inv;
		float nd = other.a * inv;
		float ntx = (other.c * other.ty - other.d * other.tx) * inv;
		float nty = (other.b * other.tx - other.a * other.ty) * inv;
		a = na; b = nb; c = nc; d = nd; tx = ntx; ty = nty;
	}

	internal Vector2 GetNewTransformedVector(Vector2 v)
	{
		return new Vector2(a * v.x + c * v.y + tx, b * v.x + d * v.y + ty);
	}

	public void ApplyVector3FromLocalVector2(ref Vector3 outVector, Vector2 localVector, float z)
	{
		outVector.x = a * localVector.x + c * localVector.y + tx;
		outVector.y = b * localVector.x + d * localVector.y + ty;
		outVector.z = z;
	}
}
