using System.Windows.Forms;
using System.Drawing;

namespace QuateTo.Controls.Classes {
    /// <summary>
    /// Класс описывает "окно ошибки", которое используется для
    /// отображения сообщений, возникающих при проверке данных.
    /// </summary>
    public class Error : ContainerControl {
        /// <summary>
        /// Provider.
        /// </summary>
        private readonly ErrorProvider provider;

        // Значок ошибки
        private readonly Icon icon;

        /// <summary>
        /// Конструктор. Задает родительский контрол, положение
        /// ошибки, ее текст и, при необходимости, значок.
        /// </summary>
        public Error(Control parent, Point p, string text, Icon icon = null) {
            this.icon = icon;
            Parent = parent;
            Location = p;
            // The control has zero size, so only the provider's error icon is seen.
            Size = Size.Empty;
            Visible = false;
            provider = new ErrorProvider(this);
            // The custom icon is set again after every SetError, so a given icon is always the one
            // shown.
            UpdateProvider(text);
        }

        public override string Text {
            set {
                // Если текст изменился, отображаем новую ошибку
                if (Text != value) {
                    base.Text = value;
                    UpdateProvider(value);
                }
            }
        }

        /// <summary>
        /// Размер иконки.
        /// </summary>
        public Size IconSize => provider.Icon == null ? Size.Empty : provider.Icon.Size;

        private void UpdateProvider(string text) {
            provider.SetError(this, text);
            if (icon != null) {
                // переключаем иконку
                provider.Icon = icon;
            }
        }
    }
}
