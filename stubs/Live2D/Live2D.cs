// Stand-in for the Live2D Cubism 2 SDK for Unity (namespace live2d: Live2D, Live2DModelUnity,
// Live2DMotion, MotionQueueManager, framework.L2DModelMatrix). Nothing is drawn and the model and
// motion files are not read: a model holds its file, textures and matrix, a motion holds its file
// and fade times and has no length, and the model matrix does the plain arithmetic of placing a
// canvas of the given size.
using System.Collections.Generic;
using UnityEngine;

namespace live2d
{
	public static class Live2D
	{
		private static bool initialized;

		public static void init()
		{
			initialized = true;
		}

		public static void dispose()
		{
			initialized = false;
		}
	}

	public class Live2DModelUnity
	{
		private byte[] modelData;
		private readonly Dictionary<int, Texture2D> textures = new Dictionary<int, Texture2D>();
		private Matrix4x4 matrix;
		private bool released;

		public static Live2DModelUnity loadModel(byte[] buf)
		{
			Live2DModelUnity model = new Live2DModelUnity();
			model.modelData = buf;
			return model;
		}

		public void setTexture(int textureNo, Texture2D texture)
		{
			textures[textureNo] = texture;
		}

		public void releaseModelTextureNo(int textureNo)
		{
			textures.Remove(textureNo);
		}

		public void releaseModel()
		{
			released = true;
			modelData = null;
		}

		public void setMatrix(Matrix4x4 matrix)
		{
			this.matrix = matrix;
		}

		/// <summary>The model file is not read, so its canvas has no size.</summary>
		public float getCanvasWidth()
		{
			return 0f;
		}

		public float getCanvasHeight()
		{
			return 0f;
		}

		public void update()
		{
		}

		/// <summary>Draws nothing.</summary>
		public void draw()
		{
		}
	}

	public class Live2DMotion
	{
		private byte[] motionData;
		private int fadeInMSec;
		private int fadeOutMSec;

		public static Live2DMotion loadMotion(byte[] buf)
		{
			Live2DMotion motion = new Live2DMotion();
			motion.motionData = buf;
			return motion;
		}

		public void setFadeIn(int fadeInMsec)
		{
			fadeInMSec = fadeInMsec;
		}

		public void setFadeOut(int fadeOutMsec)
		{
			fadeOutMSec = fadeOutMsec;
		}

		/// <summary>The motion file is not read, so the motion has no length.</summary>
		public int getDurationMSec()
		{
			return 0;
		}
	}

	public class MotionQueueManager
	{
		private Live2DMotion current;
		private bool autoDelete;

		public int startMotion(Live2DMotion motion, bool autoDelete)
		{
			current = motion;
			this.autoDelete = autoDelete;
			return 0;
		}

		/// <summary>The motion carries no parameter values, so the model is left as it is.</summary>
		public bool updateParam(Live2DModelUnity model)
		{
			return current != null;
		}
	}

	namespace framework
	{
		public class L2DModelMatrix
		{
			private readonly float width;
			private readonly float height;
			// column-major 4x4: scale on the diagonal, translation in elements 12 and 13
			private readonly float[] tr = new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };

			public L2DModelMatrix(float width, float height)
			{
				this.width = width;
				this.height = height;
			}

			/// <summary>Scales the canvas evenly so that its height becomes h.</summary>
			public void setHeight(float h)
			{
				float scale = height != 0f ? h / height : 1f;
				tr[0] = scale;
				tr[5] = scale;
			}

			/// <summary>Moves the canvas so that its centre lies on (x, y).</summary>
			public void setCenterPosition(float x, float y)
			{
				tr[12] = x - width * tr[0] / 2f;
				tr[13] = y - height * tr[5] / 2f;
			}

			public float[] getArray()
			{
				return (float[])tr.Clone();
			}
		}
	}
}
