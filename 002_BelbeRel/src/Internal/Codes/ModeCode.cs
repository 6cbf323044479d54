/*
 * Declares an internal enumeration whose member values equal the number in each name.
 */
namespace Internal.Codes
{
    enum ModeCode
    {
        Code0,
        Code1,
        Code2,
        Code3,
        Code4,
        Code5,
        Code6,
        /// <summary>
        /// Explicit values leave gaps, so 7, 8, 11 and 17–22 have no member.
        /// </summary>
        Code9 = 9,
        Code10,
        Code12 = 12,
        Code13,
        Code14,
        Code15,
        Code16,
        Code23 = 23
    }
}
