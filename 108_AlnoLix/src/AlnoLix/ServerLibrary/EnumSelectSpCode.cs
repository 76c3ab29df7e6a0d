/*
 * Internal codes for select procedures, from 1 to 7. None is 0.
 */
namespace AlnoLix.ServerLibrary
{
    enum EnumSelectSpCode
    {
        SelectId = 1, 
        SelectWhere = 2, 
        SelectStatus = 3, 
        SelectExtended = 4, 
        SelectHistory = 5, 
        SelectExtendedHistory = 6, 
        SelectBlanco = 7
    }

}
