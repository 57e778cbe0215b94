/*
 * A sprite whose Scale grows or shrinks by a fixed step on each Update and turns back when it
 * reaches its maximum size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;



namespace CasinoDice.Helpers
{
  public class ZoomSprite : Sprite
  {
    public Vector2 MinZoomSize = Vector2.One;
    public Vector2 MaxZoomSize = Vector2.One;
    public bool Pulsate = false;
    public float ZoomDirection = 0;

    /// <summary>
    /// zoomSpeed becomes the starting step: a positive value grows, a negative one shrinks and zero
    /// stays still.
    /// </summary>
    public ZoomSprite (Vector2 minZoomSize, Vector2 maxZoomSize, 
      float zoomSpeed, bool pulsate)
    {
      MinZoomSize = minZoomSize;
      MaxZoomSize = maxZoomSize;
      ZoomDirection = zoomSpeed;
      Pulsate = pulsate;
    }

    public void Zoom(float zoomSpeed)
    {
      ZoomDirection = zoomSpeed;
    }

    /// <summary>
    /// Steps each axis by ZoomDirection once per call, not by elapsed time, and an axis can pass
    /// its limit by up to one step. Growing reverses once both axes reach the maximum; shrinking
    /// stops at the minimum without reversing. Example: scale 1, max 1.5 and step 0.25 reach 1.5
    /// after two calls, and the step then becomes -0.25.
    /// </summary>
    public void Update(GameTime gameTime)
    {
      if (ZoomDirection < 0) // Zooming out
      {
        if (Scale.X > MinZoomSize.X)
        {
          Scale.X += ZoomDirection;
        }

        if (Scale.Y > MinZoomSize.Y)
        {
          Scale.Y += ZoomDirection;
        }
      }
      else if (ZoomDirection > 0) // Zooming in
      {
        if (Scale.X < MaxZoomSize.X)
        {
          Scale.X += ZoomDirection;
        }

        if (Scale.Y < MaxZoomSize.Y)
        {
          Scale.Y += ZoomDirection;
        }

        if (Scale.X >= MaxZoomSize.X &&
          Scale.Y >= MaxZoomSize.Y)
        {
          ZoomDirection *= -1;
        }
      }
    }
  }
}
