using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;
using System.Collections.ObjectModel;
using EltaNor.DatabaseObjectModel.Olap;

namespace QuaneRa.Designers
{
    /// <summary>
    ///  Rozhranie pre objekty, ktore maju na starosti member properties pre atributy. Slusi k tomu, aby niektory
    ///  object vedel zasiahnut na druhy pri akomkolvek pridavani/odoberani/shiftovani memberpropertiesov</summary>
    internal interface IMemberPropertiesTransformer
    {
        /// <summary>
        ///  Vraci true, ak objekt moze zasahovat do member properties.
        ///  Ak je false, vsetky jeho metody robia no operation</summary>
        bool Enable { get; set; }

        /// <summary>
        ///  Pocet member properties, ktore obsahuje objekt</summary>
        int MemberPropertiesCount { get; }

        /// <summary>
        ///  Pocet custom member properties, ktore obsahuje objekt</summary>
        int CustomMemberPropertiesCount { get; }

        /// <summary>
        ///  Prida zadanu member property do urcitej memberproperty collection na zaklade typu.</summary>
        void AddMemberProperty(TypedString memberProperty, MemberPropertyType memberPropertyType);

        /// <summary>
        ///  Odobere zadanu member property z memberproperty collections.</summary>
        void RemoveMemberProperty(TypedString memberProperty);

        /// <summary>
        ///  Posunie v zoznamoch member propertis zadanu member property.</summary>
        bool ShiftMemberProperty(TypedString memberPropertyValue, int offset);

        /// <summary>
        ///  Presunie member property ulozenu v premennej memberPropertyCaption pred member property ulozenu v premennej precedingMemberPropertyValue</summary>
        void MoveMemberProperty(TypedString memberPropertyValue, TypedString precedingMemberPropertyValue);

        /// <summary>
        ///  Zisti typ member property</summary>
        MemberPropertyType GetMemberPropertyType(TypedString memberProperty);

        /// <summary>
        ///  Vrati romnemberproperty v tvare java collection</summary>
        ReadOnlyCollection<MemberProperty> GetMemberProperties();

        /// <summary>
        ///  Vrati rocustommemberproperty v tvare java collection</summary>
        ReadOnlyCollection<MemberProperty> GetCustomMemberProperties();
    }
}
