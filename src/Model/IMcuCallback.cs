/*
 * Callbacks for refreshing the UI by command type and for channel speaker updates.
 */
namespace TorbeLio.Model
{
    interface IMcuCallback
    {
        void DLLUpdateUI(commonData.commandID updateType);
          

        void GridChaeUIUpdateCarSpeaker(int chNo, byte speakerPos, byte speadkerType, bool isSet);

        
    }
}
