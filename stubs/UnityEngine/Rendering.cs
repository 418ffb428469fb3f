// Stand-in for the game engine's camera, render targets, textures and sound. There is no renderer or
// sound device here: a render draws nothing (pixels stay black) and a play is only recorded. The
// camera's projection and the PNG encoding (by the StbImageWriteSharp package) are real. The textures
// not yet destroyed are recorded, as the engine keeps their memory until then.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public RenderTexture targetTexture;
		float? fixedAspect;

		// Width over height: the screen's until set.
		public float aspect
		{
			get { return fixedAspect ?? (float)Screen.width / Screen.height; }
			set { fixedAspect = value; }
		}

		public void Render()
		{
		}

		// Screen pixels (0,0 bottom left) at depth z in front of the camera, to world space; no rotation.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = orthographic ? orthographicSize : position.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float halfWidth = halfHeight * aspect;
			Vector3 offset = new Vector3((position.x / Screen.width * 2f - 1f) * halfWidth, (position.y / Screen.height * 2f - 1f) * halfHeight, position.z);
			return transform.position + offset;
		}
	}

	public class Texture : Object
	{
		internal static readonly List<Texture> loaded = new List<Texture>();

		protected Texture()
		{
			loaded.Add(this);
		}
	}

	public static class Resources
	{
		// The textures of that type that are not yet destroyed.
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return Texture.loaded.Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth)
		{
		}
	}

	public class Texture2D : Texture
	{
		readonly int width;
		readonly int height;
		readonly byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		// The stand-in renderer draws nothing, so what is read is black, as the pixels already are.
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			using (MemoryStream png = new MemoryStream())
			{
				new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, png);
				return png.ToArray();
			}
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			isPlaying = true;
		}
	}
}
