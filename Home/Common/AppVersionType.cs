namespace Home.Common
{
    /// <summary>
    /// Values start at 1 and rise with maturity, so comparing stages by number orders alpha before
    /// final.
    /// </summary>
    public enum AppVersionType
    {
        //software in alpha phase which is essentially just a prototype, a work in progress.
        ALPHA = 1,
        //stage where alpha features are ready (frozen) to be tested for functionality and broken parts.
        BETA = 2,
        //final version, but still dangerous (some key features may not work, installer may break another installation).
        RC = 3,
        //product in its final form.
        FINAL = 4,
    };
}
