/*
 * Static 2D geometry helpers: rotating a point by an angle in degrees, and testing whether a point
 * lies in a rectangle, circle or triangle.
 */
using UnityEngine;

public class clGeoFunctions
{
   /// <summary>
   /// Rotates (x, y) counterclockwise about the origin by RotAng degrees; for example, 90 degrees
   /// turns (1, 0) into about (0, 1).
   /// </summary>
   public static void mRotate( float RotAng, float x, float y, ref float Nx, ref float Ny )
   {
      RotAng *= Mathf.Deg2Rad;
      
      float  SinVal = Mathf.Sin( RotAng );
      float  CosVal = Mathf.Cos( RotAng );
      
      Nx = x * CosVal - y * SinVal;
      Ny = y * CosVal + x * SinVal;
   }

   /// <summary>
   /// Rotates about the pivot (ox, oy) by moving the pivot to the origin, rotating, then moving
   /// back.
   /// </summary>
   public static void mRotate( float RotAng, float x, float y, float ox, float oy, ref float Nx, ref float Ny )
   {
      mRotate( RotAng, x - ox, y - oy, ref Nx, ref Ny );
      Nx = Nx + ox;
      Ny = Ny + oy;
   }

   /// <summary>
   /// Uses strict comparisons, so a point on an edge counts as outside.
   /// </summary>
   public static bool mPointInRect( Vector2 aPoint, Rect aRect )
   { return  ( aPoint.x > aRect.xMin && aPoint.x < aRect.xMax && aPoint.y > aRect.yMin && aPoint.y < aRect.yMax ); }

   public static bool mPointInRect( float aPx, float aPy, float aX, float aY, float aWidth, float aHeight )
   { return  ( aPx > aX && aPx < aX + aWidth && aPy > aY && aPy < aY + aHeight ); }

   /// <summary>
   /// Inclusive: a point exactly on the circle counts as inside.
   /// </summary>
   public static bool mPointInCircle( float pX, float pY, float cX, float cY, float cR )
   {
      float x = cX - pX;
      float y = cY - pY;
      return (x*x+y*y <= cR*cR);
   }

   // A utility function to find orientation of point P relative to the line (x1,y1)-(x2,y2).
   // The function returns following values
   // 0 --> colinear
   // 1 or -1 --> one side or the other
   static int mOrientation( float x1, float y1, float x2, float y2, float Px, float Py )
   {
       // Sign of the 2D cross product of the edge vector and the vector to P; a positive value
       // means P lies counterclockwise (to the left) of the directed edge.
       float v = (x2 - x1) * (Py - y1) - (Px - x1) * (y2 - y1);
       if (v > 0)
       {
          return 1;
       }
       if (v < 0)
       {
          return -1;
       }
       return 0;
   }

   /// <summary>
   /// Returns true exactly when the nonzero orientations of P against the three edges all share one
   /// sign. Either winding therefore works, and a point on an edge counts as inside. For triangle
   /// (0,0),(4,0),(0,4) and P (1,1), all three values are 1.
   /// </summary>
   static public bool mPointInTriangle( float Px, float Py, 
                                        float x1, float y1, 
                                        float x2, float y2, 
                                        float x3, float y3 )
   {
       int o1 = mOrientation(x1, y1, x2, y2, Px, Py);
       int o2 = mOrientation(x2, y2, x3, y3, Px, Py);
       if (o1 * o2 == -1)
       {
         return false;
       }
    
       int o3 = mOrientation(x3, y3, x1, y1, Px, Py);

       if ( o1 == o3 || o3 == 0 )
       {
         return true;
       }
    
       if ( o1 == 0 )
       {
         return (o2 * o3) >= 0;
       }

       if ( o2 == 0 )
       {
         return (o1 * o3) >= 0;
       }
    
       return false;    
   }
}
