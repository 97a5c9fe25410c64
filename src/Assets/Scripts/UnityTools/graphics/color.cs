/*
 * Converts 0–255 channel values to Unity's 0–1 floats once and caches the matching Color; r, g, b
 * and a just alias the stored floats.
 */
using UnityEngine;

//Simple class for holding color data with integer rgba values
public struct ColorInt
{
    /// <summary>
    /// Alpha defaults to 255, which is opaque 1.0; for example, 128 stores about 0.502.
    /// </summary>
    public ColorInt(int red, int green, int blue, float alpha = 255.0f) : this() 
    {
        this.red = red / 255.0f;
        this.blue = blue / 255.0f;
        this.green = green / 255.0f;
        this.alpha = alpha / 255.0f;

        color = new Color( this.red, this.green, this.blue, this.alpha );
    }

    public Color color { get; private set; }

    public float red { get; private set; }

    public float green { get; private set; }
    
    public float blue { get; private set; }
    
    public float alpha { get; private set; }

    public float r { get { return red; } }
    
    public float g { get { return green; } }

    public float b { get { return blue; } }

    public float a { get { return alpha; } }
}
