/*
 * Names the kinds of XML pieces the viewer's parser tells apart.
 */
namespace EltaNor.XMLViewer.Document
{
    using System;

    internal enum ESymbolType {Attribute, AttributeText, Symbol,Tag,TagText,Unknown };

}
