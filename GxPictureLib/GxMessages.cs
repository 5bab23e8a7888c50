/*
 * Names window-message number 1278 as WM_GXIMAGEREADY.
 */
namespace GxPictureLib {
    public enum GxMessages {
        
        WM_GXIMAGEREADY = 1278,
    }
}
