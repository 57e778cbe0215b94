// Stand-in for the FromStream overload of XNA for Windows Phone that decodes a picture to a
// given size; MonoGame has only the plain one. Decodes with MonoGame, then scales on the CPU.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Graphics
{
    public static class Texture2DExtensions
    {
        extension(Texture2D)
        {
            /// <summary>
            /// zoom true fills width x height keeping the aspect ratio and crops the overflow
            /// around the centre; zoom false fits the whole picture inside, leaving the rest
            /// transparent.
            /// </summary>
            public static Texture2D FromStream(GraphicsDevice graphicsDevice, Stream stream, int width, int height, bool zoom)
            {
                Color[] source;
                int sourceWidth, sourceHeight;
                using (Texture2D decoded = Texture2D.FromStream(graphicsDevice, stream))
                {
                    sourceWidth = decoded.Width;
                    sourceHeight = decoded.Height;
                    source = new Color[sourceWidth * sourceHeight];
                    decoded.GetData(source);
                }

                float scaleX = (float)width / sourceWidth;
                float scaleY = (float)height / sourceHeight;
                float scale = zoom ? Math.Max(scaleX, scaleY) : Math.Min(scaleX, scaleY);
                float offsetX = (width - sourceWidth * scale) / 2f;
                float offsetY = (height - sourceHeight * scale) / 2f;

                Color[] target = new Color[width * height];
                for (int y = 0; y < height; y++)
                {
                    int sy = (int)Math.Floor((y + 0.5f - offsetY) / scale);
                    for (int x = 0; x < width; x++)
                    {
                        int sx = (int)Math.Floor((x + 0.5f - offsetX) / scale);
                        if (sx >= 0 && sx < sourceWidth && sy >= 0 && sy < sourceHeight)
                            target[x + y * width] = source[sx + sy * sourceWidth];
                    }
                }

                Texture2D texture = new Texture2D(graphicsDevice, width, height);
                texture.SetData(target);
                return texture;
            }
        }
    }
}
