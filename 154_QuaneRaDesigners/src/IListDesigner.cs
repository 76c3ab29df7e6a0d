using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Controls.DesignerCommon;
using QuaneRa.Designers.Resources;
using Olap = Torvodex.Olap;

namespace QuaneRa.Designers
{
    /// <summary>
    ///  Interface, ktory implementuje designer pre editaci listov.</summary>
    public interface IListDesigner
    {
        /// <summary>
        ///  Vrati aktualne nastavene tlacidla v designere. Tlacidla pozostavaju 
        ///  zo statickeho rozsiritelneho setu</summary>
        ListDesignerContainer.Buttons Buttons { get; }

        /// <summary>
        ///  Odkaz na application connection. Je to anchor, cez ktory je mozne pracovat s cubom.
        ///  Je property, nie v konstruktore, kvoli jednoduchsiemu testovaniu v designeroch.</summary>
        IApplicationConnection Connection { set; }

        /// <summary>
        ///  Zistenie, ci doslo ku zmene dat ohladne view-u</summary>
        bool Dirty { get; }

        /// <summary>
        ///  Vrati true, ak sa v objekte nachadzaju nejake chyby</summary>
        bool HasErrors { get; }

        /// <summary>
        ///  Read Only property pre nastavenie Read Only modu designeru</summary>
        bool ReadOnly { get; set; }

        /// <summary>
        ///  Vrati true, ak designer obsahuje nejaky objekt View.</summary>
        bool HasList { get; }

        /// <summary>
        ///  Vyber objektu view, urceny pre editaciu v designeri</summary>
        bool SelectList(Olap.ObjectModel.IList list);

        /// <summary>
        ///  Odobratie objektu view, urceny pre editaciu v designeri</summary>
        bool DeselectList();

        /// <summary>
        ///  Save objektu View</summary>
        bool SaveList();

        /// <summary>
        ///  Odkaz na helpfile designera</summary>
        bool ShowHelp();

        /// <summary>
        ///  Zobrazenie panelu defaultnyhc designeru.</summary>
        void ShowPanel(int panel);

        /// <summary>
        ///  Event, ktory oznamuje, ze sa zmenil List.</summary>
        event ListEventHandler ListChanged;

        /// <summary>
        ///  Event, ktory vypyta custom data</summary>
        event CustomDataEventHandler NeedCustomData;
    }
}
