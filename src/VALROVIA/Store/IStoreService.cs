/*
 * Contract that checks whether an IApp is on the store and opens its rate or buy dialog.
 */
namespace VALROVIA.Store {
    public interface IStoreService {
        bool IsOnStore(IApp _App);
        void OpenRateDialog(IApp _App);
        void OpenBuyAppDialog(IApp _App);
    }
}
