using UnityEngine;

struct frogFlameColors
{
    public Color innerColor;
    public Color outerColor;
    public Color outlineColor;
    public readonly int frogNumber;

    public frogFlameColors(int frogNumber, int innerColorR, int innerColorG, int innerColorB, int outerColorR, int outerColorG, int outerColorB, int outlineColorR, int outlineColorG, int outlineColorB)
    {
        this.frogNumber = frogNumber;

        this.innerColor = new Color(innerColorR / 255f, innerColorG / 255f, innerColorB / 255f);
        this.outerColor = new Color(outerColorR / 255f, outerColorG / 255f, outerColorB / 255f);
        this.outlineColor = new Color(outlineColorR / 255f, outlineColorG / 255f, outlineColorB / 255f);
    }
}
