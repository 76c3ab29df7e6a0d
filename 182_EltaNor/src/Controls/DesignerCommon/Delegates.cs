namespace EltaNor.Controls.DesignerCommon
{
   /// <summary>
   /// Represents the method that handles the CustomData event of a form.
   /// </summary>
   public delegate void CustomDataEventHandler(object sender, CustomDataEventArgs args);

   /// <summary>
   /// Defines the delegate for any ListChanged related event.
   /// </summary>
   public delegate void ListEventHandler(object sender, Torvodex.Olap.ObjectModel.ListEventArgs args);

}
