/*
 * Passed to ISsoProviderListControlFactory.CreateControl; each callback receives a node id and a
 * node object.
 */
namespace ZalneZa.Repository.SsoApi {
    public interface ISsoProviderListControlEvents {

        void NodeExpanding(int id, object node, int childCount);
        void NodeSelected(int id, object node);
        void NodeDoubleClicked(int id, object node);
    }
}
