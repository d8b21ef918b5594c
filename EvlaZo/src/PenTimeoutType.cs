/*
 * Selects which pen timeout GetPenTimeout or SetPenTimeout reads or writes.
 */
namespace EvlaZo
{
    
    public enum PenTimeoutType
    {
        
        HID_DATA_INACTIVITY = 0,

        AUTO_POWEROFF = 1,
    }
}
