/*
 * Ten named values numbered 0 to 9 in declaration order; SOLEIL is the default.
 */
namespace BusinessEntities.PasswordEntities
{
    public enum KeyLenght
    {
        SOLEIL,
        MERCURE,
        VENUS,
        TERRE,
        MARS,
        JUPITER,
        SATURNE,
        URANUS,
        NEPTUNE,
        PLUTON
    }
}
