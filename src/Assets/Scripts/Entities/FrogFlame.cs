/*
 * Stores one frog's flame colours. The constructor takes 0–255 integer channels and turns them
 * into Unity Color values. The burnt colour is not stored per frog; every instance returns the
 * shared static default.
 */
using UnityEngine;

struct FrogFlameColors
{
    //what GlobalSettings hands back for frogs without a row of their own (PlayerScript then keeps its flame material's colours)
    public static readonly Color DefaultInnerColor = new Color(1f, 0.9f, 0.3f);
    public static readonly Color DefaultOuterColor = new Color(1f, 0.55f, 0f);
    public static readonly Color DefaultOutlineColor = new Color(0.85f, 0.1f, 0f);
    public static readonly Color DefaultBurntColor = Color.black;

    public Color innerColor;
    public Color outerColor;
    public Color outlineColor;
    /// <summary>
    /// This is fixed when the value is built, while the three colour fields stay public and can be
    /// changed.
    /// </summary>
    public readonly int frogNumber;

    public Color InnerColor { get { return innerColor; } }
    public Color OuterColor { get { return outerColor; } }
    public Color OutlineColor { get { return outlineColor; } }
    public Color BurntColor { get { return DefaultBurntColor; } } //the rows give no burnt colour: charred black
    public int FrogNumber { get { return frogNumber; } }

    public FrogFlameColors(int frogNumber, int innerColorR, int innerColorG, int innerColorB, int outerColorR, int outerColorG, int outerColorB, int outlineColorR, int outlineColorG, int outlineColorB)
    {
        this.frogNumber = frogNumber;

        // Dividing by 255f keeps the division in floating point, so 255 maps to 1 and 128 to about
        // 0.502, with alpha left at 1.
        this.innerColor = new Color(innerColorR / 255f, innerColorG / 255f, innerColorB / 255f);
        this.outerColor = new Color(outerColorR / 255f, outerColorG / 255f, outerColorB / 255f);
        this.outlineColor = new Color(outlineColorR / 255f, outlineColorG / 255f, outlineColorB / 255f);
    }
}
