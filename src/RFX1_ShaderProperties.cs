/// <summary>
/// Names of non-texture shader properties, one enum member per name.
/// </summary>
public enum RFX1_ShaderProperties
{
    _TintColor,
    _Cutoff,
    _Color,
    _EmissionColor,
    _MaskPow,
    _Cutout,
    _Speed,
    _BumpAmt,
    _AlphaPow,
    _Distortion,
    _MainColor,

}
