namespace EvroLix.Forms.ContentPackageWizard
{
	partial class ContentPackageWizard
    {
        /// <summary>
        /// Vyžadovaná proměnná návrháře.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Vymazat prostředky používané aktivním kódem.
        /// </summary>
        /// <param name="disposing">Hodnota true pro vymazání spravovaných prostředků, jinak false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kód generovaný pomocí Návrháře formulářů systému Windows

        /// <summary> 
        /// Vyžadovaná metoda pro podporu Návrháře - neupravovat
        /// obsah této metody v editoru kódu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "ContentPackageWizard";
        }

        #endregion
    }
}
