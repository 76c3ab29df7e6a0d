using System;
using System.Collections.Generic;
using System.Text;
using QuateTo.Tools;
using EasyDispose = ZalneZa.Common.EasyDispose;
using Microsoft.Win32;

namespace EltaNor.Controls
{
    /// <summary>
    /// Klasa bedzie zapisywac i odczytywac informacje o wymaganej i zapisanej szerokosci poszczegolnych kolumn 
    /// w views form aplikacji.
    /// </summary>
    public class ColumnsPreferedSizes : EasyDispose
    {
        /// <summary>
        /// Szerokoc dla nowej kolumny. Po wywolaniu SetPreferedWidth dla kolumny o indeksie wiekszym niz 
        /// dotychczasowa liczba zapisanych informacji, lista wypelniona zostanie do wymaganej liczby kolumn
        /// szerokoscia o tej wartosci.
        /// </summary>
        public const int DefaultInitialColumnWidth = 100;

        /// <summary>
        /// Konstruuje instancje obiektu
        /// </summary>
        /// <param name="registryPath">sciezka dostepu do klucza w registry</param>
        /// <param name="keyName">nazwa klucza w registry</param>
        /// <param name="lazySaving">jezeli true i obiekt nie zostanie zwolniony to wszelkie zmiany zapisane zostana dopiero
        /// po odczytaniu nowych wartosci z registry</param>
        public ColumnsPreferedSizes(String registryPath, String keyName, bool lazySaving)
        {
            // argument check
            if ((String.IsNullOrEmpty(registryPath)) || (String.IsNullOrEmpty(keyName)))
            {
                // Thrown for a null or empty registry path or value name.
                throw new ArgumentException();
            }
            _registryPath = registryPath;
            _keyName = keyName;
            _lazySaving = lazySaving;
            // The first load ignores lazy mode, so stored widths are available from the start.
            LoadPreferedSized(true);
        }

        /// <summary>
        /// Wczytuje wartosci z registry
        /// </summary>
        private void LoadPreferedSized(bool initializing)
        {
            // In lazy mode the registry is read only at construction. Otherwise every read
            // reloads, so values saved by another instance are picked up.
            if ((!initializing) && (_lazySaving))
                return;
            // The list is cleared before reading, so a missing key or value leaves it empty and
            // every column falls back to the default.
            _widths.Clear();
            // read
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_registryPath))
            {
                if (key == null)
                    return;

                object valueObject = key.GetValue(_keyName);
                if (valueObject == null)
                    return;
                // A value that is not a string, for example a DWORD, is treated as absent.
                String value = valueObject as String;
                if ((String.IsNullOrEmpty(value)))
                    return;
                String[] values = value.Split(new Char[] { ValuesSeparator });
                int widthValue;
                foreach (String str in values)
                {
                    // Unparsable entries become the default rather than being skipped, so later
                    // columns keep their index. "120;x;80" gives [120, 100, 80].
                    if (!Int32.TryParse(str, out widthValue))
                        widthValue = DefaultInitialColumnWidth;
                    _widths.Add(widthValue);
                }
            }
        }

        /// <summary>
        /// Zapisuje wartosci do registry
        /// </summary>
        private void SavePredefedSizes(bool closing)
        {
            // In lazy mode changes reach the registry only when the object is disposed.
            if ((!closing) && (_lazySaving))
                return;
            // save
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_registryPath))
            {
                StringBuilder builder = new StringBuilder();
                foreach (int width in _widths)
                {
                    builder.AppendFormat("{0}{1}", width, ValuesSeparator);
                }
                // [120, 100, 80] is stored as "120;100;80". An empty list stores an empty string.
                key.SetValue(_keyName, builder.ToString().TrimEnd(new Char[] { ValuesSeparator }));
            }
        }

        /// <summary>
        /// Zwraca podana szerokoc kolumny. Jezeli nie ma danych o szerokosci kolumny to 
        /// zwraca wartosc DefaultInitialColumnWidth
        /// </summary>
        /// <param name="columnIdx">indeks kolumny</param>
        /// <returns>podana wczesniej szerokosc kolumny</returns>
        public int GetPreferedWidth(int columnIdx)
        {
            if (columnIdx < 0) 
                throw new ArgumentOutOfRangeException();
            LoadPreferedSized(false);
            // Columns beyond the stored list get DefaultInitialColumnWidth.
            if (_widths.Count <= columnIdx)
                return DefaultInitialColumnWidth;
            else
                return _widths[columnIdx];
        }

        /// <summary>
        /// Podaje szerokosc kolumny
        /// </summary>
        /// <param name="columnIdx">indeks kolumny</param>
        /// <param name="value">szerokosc kolumny</param>
        // Jezeli nie ma danych o szerokosci kolumny to szerokosc dostosowywana jest do wymaganej, 
        // a wszystkie kolumny inicjalizuje wartoscia 100
        public void SetPreferedWidth(int columnIdx, int value)
        {
            if (columnIdx < 0)
                throw new ArgumentOutOfRangeException();
            // inicjalizacja jezeli brakuje
            if ((_widths.Count - 1) < columnIdx)
            {
                for (int i = _widths.Count; i <= columnIdx; i++)
                {
                    _widths.Add(DefaultInitialColumnWidth);
                }
            }
            _widths[columnIdx] = value;
            // In non-lazy mode every change is written at once.
            SavePredefedSizes(false);
        }

        /// <summary>
        /// Zwalnia obiekt
        /// Wywoluje metode SavePredefedSizes
        /// </summary>
        protected override void DestroyManagedResources()
        {
            // Dispose always saves, whatever the mode.
            SavePredefedSizes(true);
        }

        /// <summary>
        /// Separator elementow w zapisywanym w registry stringu.
        /// </summary>
        private const char ValuesSeparator = ';';
        private readonly string _keyName;
        private readonly string _registryPath;
        private readonly List<int> _widths = new List<int>();
        private readonly bool _lazySaving;
    }
}
