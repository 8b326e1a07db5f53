/*
 * Represents a ray colour as three integer channels used as on/off flags, plus an intensity
 * clamped to 0..MaxIntensity. Setters and presets write channels as 0 or 1. The + operator unions
 * the channels with bitwise OR, * keeps the channels both operands share, and - removes the right
 * operand's channels from the left. Each binary operator returns a new object whose intensity
 * comes from the left operand only. The comparisons require intensity and every channel to agree
 * in the same direction.
 */
using UnityEngine;

// La classe qui gère la couleur du rayon
// On identifie les couleurs par 3 entiers (RVB)
public class LightColor
{
    private int m_iR;                   // Composante Rouge
    private int m_iG;                   // Composante Verte
    private int m_iB;                   // Composante Bleue
    private int m_iIntensity;           // Intensité du rayon
	
	// Constructeur par défaut
	public LightColor()
	{
        m_iR = 1;
        m_iG = 1;
        m_iB = 1;
        m_iIntensity = MaxIntensity;
    }

    public int R
    {
	    get { return m_iR; }
	    set { m_iR = value; }
    }

    public int G
    {
	    get { return m_iG; }
	    set { m_iG = value; }
    }

    public int B
    {
	    get { return m_iB; }
	    set { m_iB = value; }
    }

    // Ajout d'une nouvelle couleur
    public void setColor(int _iR, int _iG, int _iB)
    {
        m_iR = _iR;
        m_iG = _iG;
        m_iB = _iB;
    }

    public void setColor(LightColor _c)
    {
        m_iR = _c.R;
        m_iG = _c.G;
        m_iB = _c.B;
    }

    public void setRed()
    {
        setColor(1, 0, 0);
    }

    public void setGreen()
    {
        setColor(0, 1, 0);
    }

    public void setBlue()
    {
        setColor(0, 0, 1);
    }

    public void setWhite()
    {
        setColor(1, 1, 1);
    }

    public void setNull()
    {
        setColor(0, 0, 0);
    }

    /// <summary>
    /// Unlike setColor, the add and sub methods change one channel and leave the other two as they
    /// are.
    /// </summary>
    public void addRed()
    {
        m_iR = 1;
    }

    public void addGreen()
    {
        m_iG = 1;
    }

    public void addBlue()
    {
        m_iB = 1;
    }

    public void subRed()
    {
        m_iR = 0;
    }

    public void subGreen()
    {
        m_iG = 0;
    }

    public void subBlue()
    {
        m_iB = 0;
    }

    /// <summary>
    /// Each preset factory returns a new object built by the default constructor, so it has
    /// intensity MaxIntensity.
    /// </summary>
    public static LightColor White()
    {
        LightColor c = new LightColor();
        c.setColor(1, 1, 1);

        return c;
    }

    public static LightColor Red()
    {
        LightColor c = new LightColor();
        c.setColor(1, 0, 0);

        return c;
    }

    public static LightColor Green()
    {
        LightColor c = new LightColor();
        c.setColor(0, 1, 0);

        return c;
    }

    public static LightColor Blue()
    {
        LightColor c = new LightColor();
        c.setColor(0, 0, 1);

        return c;
    }

    // Intensité
    public int Intensity
    {
	    get { return m_iIntensity; }
	    // Out-of-range values are clamped, not rejected: 150 is stored as 100 and -5 as 0. The
	    // add, remove and multiply helpers all go through this setter.
	    set { m_iIntensity = value >= 0 ? (value <= LightColor.MaxIntensity ? value : LightColor.MaxIntensity) : 0; }
    }

    // Intensité max
    static public int MaxIntensity
    {
        get { return 100; }
    }

    public void setIntensity(LightColor _color)
    {
        Intensity = _color.Intensity;
    }

    public void addIntensity(int _iValue)
    {
        Intensity += _iValue;
    }

    public void addIntensity(LightColor _color)
    {
        Intensity += _color.Intensity;
    }

    public void removeIntensity(int _iValue)
    {
        addIntensity(-_iValue);
    }

    public void removeIntensity(LightColor _color)
    {
        Intensity -= _color.Intensity;
    }

    public void multiplyIntensity(int _iValue)
    {
        Intensity *= _iValue;
    }

    public static LightColor operator +(LightColor _c1, LightColor _c2)
    {
        LightColor c = new LightColor();
        // With channels of 0 or 1, OR acts as a union: red (1,0,0) plus blue (0,0,1) gives magenta
        // (1,0,1).
        c.R = (_c1.R | _c2.R);
        c.G = (_c1.G | _c2.G);
        c.B = (_c1.B | _c2.B);
        c.Intensity = _c1.Intensity;
        return c;
    }

    public static LightColor operator *(LightColor _c1, LightColor _c2)
    {
        LightColor c = new LightColor();
        // Multiplying 0/1 channels keeps only the shared ones, so white times green gives green.
        c.R = (_c1.R * _c2.R);
        c.G = (_c1.G * _c2.G);
        c.B = (_c1.B * _c2.B);
        c.Intensity = _c1.Intensity;
        return c;
    }

    // Attention à l'ordre des opérandes !
    public static LightColor operator -(LightColor _c1, LightColor _c2)
    {
        LightColor c = new LightColor();
        // The ~ operator flips all bits, so for 0/1 channels 1 & ~1 is 0 and 1 & ~0 is 1. White
        // minus red gives (0,1,1).
        c.R = (_c1.R & (~_c2.R));
        c.G = (_c1.G & (~_c2.G));
        c.B = (_c1.B & (~_c2.B));
        c.Intensity = _c1.Intensity;
        return c;
    }

    public static bool operator >=(LightColor _c1, LightColor _c2)
    {
        bool b = true;
        // The result is true only when the left's intensity and each of its channels are at least
        // the right's. Red and blue at equal intensity satisfy neither >= nor <=.
        b = (_c1.Intensity >= _c2.Intensity);
        b = (b && !(_c1.R < _c2.R));
        b = (b && !(_c1.G < _c2.G));
        b = (b && !(_c1.B < _c2.B));
        return b;
    }

    public static bool operator <=(LightColor _c1, LightColor _c2)
    {
        bool b = true;
        b = (_c1.Intensity <= _c2.Intensity);
        b = (b && !(_c1.R > _c2.R));
        b = (b && !(_c1.G > _c2.G));
        b = (b && !(_c1.B > _c2.B));
        return b;
    }
}
