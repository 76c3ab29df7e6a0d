/*
 * Builds and caches a fixed catalog of .NET CultureInfo objects, each wrapped in a
 * DWCoreCultureInfo together with a flag image fetched from ImageManager, and exposes it through
 * static members. Init fills a SortedList keyed by lowercase culture name, skipping a few cultures
 * whose creation or insertion raises ArgumentException. Sort then derives a second list, ordered
 * by display name, that keeps one entry per display name. Every public member runs Init first
 * whenever that ordered list is still null, so the first caller pays the build cost and later
 * calls reuse the shared static state. Lookups by name go through the keyed table, while positions
 * and the lazily built ImageList come from the ordered list, so an index returned by
 * GetDWCoreCulterInfoImageIndex matches the same culture's position in GetDWCoreCultureInfos and
 * in ImageList.
 */
#region Imports

using System.Collections;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;

using AlnoLix.Resource;

#endregion //Imports

namespace AlnoLix.Tools
{ 
    /// <summary>
    /// Utilities for piloting CulterInfo
    /// </summary>
    public class DWCoreCultureInfos
    {
        #region constructors
        /// <summary>
        /// The constructor is private, so the class is used through its static members. Running it
        /// would call Init and replace both static tables, while m_ImgList would keep the images it
        /// was first built with.
        /// </summary>
        private DWCoreCultureInfos()
        {
            Init();
        }
        #endregion //constructors

        #region Properties

        /// <summary>
        /// Keyed table filled by Init. Each key is the lowercase culture name exactly as written in
        /// its Add call, for example "en-us", and each value is the DWCoreCultureInfo. It serves
        /// exact-name lookups and can hold several cultures that share one display name.
        /// </summary>
        private static System.Collections.SortedList m_DWCoreCultureInfos;
        /// <summary>
        /// Ordered list produced by Sort, sorted by CultureInfo.DisplayName with one entry per
        /// display name. A null value means the catalog is not built yet, because Init assigns it
        /// only as its very last step.
        /// </summary>
        private static System.Collections.ArrayList m_Ret;
        /// <summary>
        /// Built on the first read of ImageList from m_Ret, so position i holds the flag of
        /// m_Ret[i]. Nothing resets it after it has been created.
        /// </summary>
        private static ImageList m_ImgList;

        /// <summary>
        /// Exposes the flags as a WinForms ImageList whose indexes line up with
        /// GetDWCoreCultureInfos. A control using this list can therefore take values from
        /// GetDWCoreCulterInfoImageIndex directly as image indexes.
        /// </summary>
        public static ImageList ImageList
        {
            get 
            { 
                // Same lazy-initialisation guard as the public methods. Without it, the loop below
                // would enumerate a null list and throw.
                if(m_Ret == null)
                {
                    Init();
                }

                //Dynamically generates the image list based on result collection.
                if(m_ImgList == null)
                {
                    // Created once and cached, so every later read returns this same instance. A
                    // caller that disposes or edits it affects all later readers.
                    m_ImgList = new ImageList();
               
                    // Iterates m_Ret rather than the keyed table so that image i belongs to
                    // culture i of the ordered list. Filling it in key order would make indexes
                    // found through IndexOf on m_Ret point at other flags.
                    foreach( DWCoreCultureInfo oDWCoreCultureInfo in m_Ret)
                    {
                        // Images.Add appends, so each image's index equals the position of its
                        // culture in m_Ret. Every culture gets its own slot, even when several
                        // cultures use the same flag image.
                        m_ImgList.Images.Add(oDWCoreCultureInfo.CultureFlag);
                    }

                    return m_ImgList;
                }
                else
                {
                    // Later reads skip the build and hand back the instance created on the first
                    // read.
                    return m_ImgList;
                }
            }
        }
        #endregion //Properties

        #region Methods

        /// <summary>
        /// Populates the keyed table in a fixed order, then calls Sort. An ArgumentException from
        /// any Add outside the try blocks (an unknown culture name on the running system, or a
        /// duplicate key) leaves Init unfinished with m_Ret still null, so the next public call
        /// starts over with a fresh table. ImageManager.Singleton is asked for one image per entry.
        /// </summary>
        private static void Init()
        {
            // The table is replaced rather than cleared, so a repeated Init never mixes old
            // entries with new ones.
            m_DWCoreCultureInfos = new SortedList();

            // Each entry passes the key in lower case and the CultureInfo name in its usual mixed
            // case. Lookups lowercase the caller's name with the invariant culture, so keys must
            // stay lowercase to be found. Some entries pass false as a third constructor argument,
            // while others use the two-argument form.
            m_DWCoreCultureInfos.Add(@"ar", new DWCoreCultureInfo(new CultureInfo(@"ar"), ImageManager.Singleton.GetImage(FlagsImages.Arabic),false));
            m_DWCoreCultureInfos.Add(@"ar-sa", new DWCoreCultureInfo(new CultureInfo(@"ar-SA"), ImageManager.Singleton.GetImage(FlagsImages.ArabicSaudiArabia)));
            m_DWCoreCultureInfos.Add(@"ar-iq", new DWCoreCultureInfo(new CultureInfo(@"ar-IQ"), ImageManager.Singleton.GetImage(FlagsImages.ArabicIraq)));
            m_DWCoreCultureInfos.Add(@"ar-eg", new DWCoreCultureInfo(new CultureInfo(@"ar-EG"), ImageManager.Singleton.GetImage(FlagsImages.ArabicEgypt)));
            m_DWCoreCultureInfos.Add(@"ar-ly", new DWCoreCultureInfo(new CultureInfo(@"ar-LY"), ImageManager.Singleton.GetImage(FlagsImages.ArabicLibya)));
            m_DWCoreCultureInfos.Add(@"ar-dz", new DWCoreCultureInfo(new CultureInfo(@"ar-DZ"), ImageManager.Singleton.GetImage(FlagsImages.ArabicAlgeria)));
            m_DWCoreCultureInfos.Add(@"ar-ma", new DWCoreCultureInfo(new CultureInfo(@"ar-MA"), ImageManager.Singleton.GetImage(FlagsImages.Morocco)));
            m_DWCoreCultureInfos.Add(@"ar-tn", new DWCoreCultureInfo(new CultureInfo(@"ar-TN"), ImageManager.Singleton.GetImage(FlagsImages.ArabicTunisia)));
            m_DWCoreCultureInfos.Add(@"ar-om", new DWCoreCultureInfo(new CultureInfo(@"ar-OM"), ImageManager.Singleton.GetImage(FlagsImages.Oman)));
            m_DWCoreCultureInfos.Add(@"ar-ye", new DWCoreCultureInfo(new CultureInfo(@"ar-YE"), ImageManager.Singleton.GetImage(FlagsImages.Yemen)));
            m_DWCoreCultureInfos.Add(@"ar-sy", new DWCoreCultureInfo(new CultureInfo(@"ar-SY"), ImageManager.Singleton.GetImage(FlagsImages.Syria)));
            m_DWCoreCultureInfos.Add(@"ar-jo", new DWCoreCultureInfo(new CultureInfo(@"ar-JO"), ImageManager.Singleton.GetImage(FlagsImages.Jordan)));
            m_DWCoreCultureInfos.Add(@"ar-lb", new DWCoreCultureInfo(new CultureInfo(@"ar-LB"), ImageManager.Singleton.GetImage(FlagsImages.Lebanon)));
            m_DWCoreCultureInfos.Add(@"ar-kw", new DWCoreCultureInfo(new CultureInfo(@"ar-KW"), ImageManager.Singleton.GetImage(FlagsImages.Kuwait)));
            m_DWCoreCultureInfos.Add(@"ar-ae", new DWCoreCultureInfo(new CultureInfo(@"ar-AE"), ImageManager.Singleton.GetImage(FlagsImages.UnitedArabEmirates)));
            m_DWCoreCultureInfos.Add(@"ar-bh", new DWCoreCultureInfo(new CultureInfo(@"ar-BH"), ImageManager.Singleton.GetImage(FlagsImages.Bahrain)));
            m_DWCoreCultureInfos.Add(@"ar-qa", new DWCoreCultureInfo(new CultureInfo(@"ar-QA"), ImageManager.Singleton.GetImage(FlagsImages.Qatar)));
            m_DWCoreCultureInfos.Add(@"bg", new DWCoreCultureInfo(new CultureInfo(@"bg"), ImageManager.Singleton.GetImage(FlagsImages.Bulgarian)));
            m_DWCoreCultureInfos.Add(@"bg-bg", new DWCoreCultureInfo(new CultureInfo(@"bg-BG"), ImageManager.Singleton.GetImage(FlagsImages.Bulgarian)));
            m_DWCoreCultureInfos.Add(@"ca", new DWCoreCultureInfo(new CultureInfo(@"ca"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"ca-es", new DWCoreCultureInfo(new CultureInfo(@"ca-ES"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"zh-chs", new DWCoreCultureInfo(new CultureInfo(@"zh-CHS"), ImageManager.Singleton.GetImage(FlagsImages.China)));
            m_DWCoreCultureInfos.Add(@"zh-tw", new DWCoreCultureInfo(new CultureInfo(@"zh-TW"), ImageManager.Singleton.GetImage(FlagsImages.Taiwan)));
            m_DWCoreCultureInfos.Add(@"zh-cn", new DWCoreCultureInfo(new CultureInfo(@"zh-CN"), ImageManager.Singleton.GetImage(FlagsImages.China)));
            m_DWCoreCultureInfos.Add(@"zh-hk", new DWCoreCultureInfo(new CultureInfo(@"zh-HK"), ImageManager.Singleton.GetImage(FlagsImages.HongKong)));
            m_DWCoreCultureInfos.Add(@"zh-sg", new DWCoreCultureInfo(new CultureInfo(@"zh-SG"), ImageManager.Singleton.GetImage(FlagsImages.Singapore)));
            m_DWCoreCultureInfos.Add(@"zh-mo", new DWCoreCultureInfo(new CultureInfo(@"zh-MO"), ImageManager.Singleton.GetImage(FlagsImages.Macau)));
            m_DWCoreCultureInfos.Add(@"zh-cht", new DWCoreCultureInfo(new CultureInfo(@"zh-CHT"), ImageManager.Singleton.GetImage(FlagsImages.China)));
            m_DWCoreCultureInfos.Add(@"cs", new DWCoreCultureInfo(new CultureInfo(@"cs"), ImageManager.Singleton.GetImage(FlagsImages.Czech)));
            m_DWCoreCultureInfos.Add(@"cs-cz", new DWCoreCultureInfo(new CultureInfo(@"cs-CZ"), ImageManager.Singleton.GetImage(FlagsImages.Czech)));
            m_DWCoreCultureInfos.Add(@"da", new DWCoreCultureInfo(new CultureInfo(@"da"), ImageManager.Singleton.GetImage(FlagsImages.Danish)));
            m_DWCoreCultureInfos.Add(@"da-dk", new DWCoreCultureInfo(new CultureInfo(@"da-DK"), ImageManager.Singleton.GetImage(FlagsImages.Danish)));
            m_DWCoreCultureInfos.Add(@"de", new DWCoreCultureInfo(new CultureInfo(@"de"), ImageManager.Singleton.GetImage(FlagsImages.German)));
            m_DWCoreCultureInfos.Add(@"de-de", new DWCoreCultureInfo(new CultureInfo(@"de-DE"), ImageManager.Singleton.GetImage(FlagsImages.German)));
            m_DWCoreCultureInfos.Add(@"de-ch", new DWCoreCultureInfo(new CultureInfo(@"de-CH"), ImageManager.Singleton.GetImage(FlagsImages.GermanSwitzerland)));
            m_DWCoreCultureInfos.Add(@"de-at", new DWCoreCultureInfo(new CultureInfo(@"de-AT"), ImageManager.Singleton.GetImage(FlagsImages.GermanAustria)));
            m_DWCoreCultureInfos.Add(@"de-lu", new DWCoreCultureInfo(new CultureInfo(@"de-LU"), ImageManager.Singleton.GetImage(FlagsImages.GermanLuxembourg)));
            m_DWCoreCultureInfos.Add(@"de-li", new DWCoreCultureInfo(new CultureInfo(@"de-LI"), ImageManager.Singleton.GetImage(FlagsImages.GermanLiechtenstein)));
            m_DWCoreCultureInfos.Add(@"el", new DWCoreCultureInfo(new CultureInfo(@"el"), ImageManager.Singleton.GetImage(FlagsImages.Greek)));
            m_DWCoreCultureInfos.Add(@"el-gr", new DWCoreCultureInfo(new CultureInfo(@"el-GR"), ImageManager.Singleton.GetImage(FlagsImages.Greek)));
            m_DWCoreCultureInfos.Add(@"en", new DWCoreCultureInfo(new CultureInfo(@"en"), ImageManager.Singleton.GetImage(FlagsImages.English)));
            m_DWCoreCultureInfos.Add(@"en-us", new DWCoreCultureInfo(new CultureInfo(@"en-US"), ImageManager.Singleton.GetImage(FlagsImages.UnitedStates)));
            m_DWCoreCultureInfos.Add(@"en-gb", new DWCoreCultureInfo(new CultureInfo(@"en-GB"), ImageManager.Singleton.GetImage(FlagsImages.English)));
            m_DWCoreCultureInfos.Add(@"en-au", new DWCoreCultureInfo(new CultureInfo(@"en-AU"), ImageManager.Singleton.GetImage(FlagsImages.Australia)));
            m_DWCoreCultureInfos.Add(@"en-ca", new DWCoreCultureInfo(new CultureInfo(@"en-CA"), ImageManager.Singleton.GetImage(FlagsImages.Canada)));
            m_DWCoreCultureInfos.Add(@"en-nz", new DWCoreCultureInfo(new CultureInfo(@"en-NZ"), ImageManager.Singleton.GetImage(FlagsImages.NewZealand)));
            m_DWCoreCultureInfos.Add(@"en-ie", new DWCoreCultureInfo(new CultureInfo(@"en-IE"), ImageManager.Singleton.GetImage(FlagsImages.Ireland)));
            m_DWCoreCultureInfos.Add(@"en-za", new DWCoreCultureInfo(new CultureInfo(@"en-ZA"), ImageManager.Singleton.GetImage(FlagsImages.SouthAfrica)));
            m_DWCoreCultureInfos.Add(@"en-jm", new DWCoreCultureInfo(new CultureInfo(@"en-JM"), ImageManager.Singleton.GetImage(FlagsImages.Jamaica)));

            //Not supported on multi OS
            try
            {
                // The CultureInfo constructor throws CultureNotFoundException, a subclass of
                // ArgumentException, when the running system has no culture of that name.
                // SortedList.Add throws ArgumentException for a duplicate key. In either case this
                // entry is left out and the build continues, so the number of cultures can differ
                // between systems.
                m_DWCoreCultureInfos.Add(@"en-cb", new DWCoreCultureInfo(new CultureInfo(@"en-CB"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            }
            catch(System.ArgumentException)
            {
                //Ignore
            }

            // Entries from here on are unguarded again. A culture name the platform does not know
            // makes Init fail at that line and leaves m_Ret null.
            m_DWCoreCultureInfos.Add(@"en-bz", new DWCoreCultureInfo(new CultureInfo(@"en-BZ"), ImageManager.Singleton.GetImage(FlagsImages.Belize)));
            m_DWCoreCultureInfos.Add(@"en-tt", new DWCoreCultureInfo(new CultureInfo(@"en-TT"), ImageManager.Singleton.GetImage(FlagsImages.TrinidadAndTobago)));
            m_DWCoreCultureInfos.Add(@"en-zw", new DWCoreCultureInfo(new CultureInfo(@"en-ZW"), ImageManager.Singleton.GetImage(FlagsImages.Zimbabwe)));
            m_DWCoreCultureInfos.Add(@"en-ph", new DWCoreCultureInfo(new CultureInfo(@"en-PH"), ImageManager.Singleton.GetImage(FlagsImages.Philippines)));
            // "es" and "es-es" register the same image under two keys. Whether both reach m_Ret
            // depends on whether their display names differ when Sort runs.
            m_DWCoreCultureInfos.Add(@"es", new DWCoreCultureInfo(new CultureInfo(@"es"), ImageManager.Singleton.GetImage(FlagsImages.SpanishSouth)));
            m_DWCoreCultureInfos.Add(@"es-mx", new DWCoreCultureInfo(new CultureInfo(@"es-MX"), ImageManager.Singleton.GetImage(FlagsImages.Mexico)));
            m_DWCoreCultureInfos.Add(@"es-es", new DWCoreCultureInfo(new CultureInfo(@"es-ES"), ImageManager.Singleton.GetImage(FlagsImages.SpanishSouth)));
            m_DWCoreCultureInfos.Add(@"es-gt", new DWCoreCultureInfo(new CultureInfo(@"es-GT"), ImageManager.Singleton.GetImage(FlagsImages.Guatemala)));
            m_DWCoreCultureInfos.Add(@"es-cr", new DWCoreCultureInfo(new CultureInfo(@"es-CR"), ImageManager.Singleton.GetImage(FlagsImages.CostaRica)));
            m_DWCoreCultureInfos.Add(@"es-pa", new DWCoreCultureInfo(new CultureInfo(@"es-PA"), ImageManager.Singleton.GetImage(FlagsImages.Panama)));
            m_DWCoreCultureInfos.Add(@"es-do", new DWCoreCultureInfo(new CultureInfo(@"es-DO"), ImageManager.Singleton.GetImage(FlagsImages.DominicanRepublic)));
            m_DWCoreCultureInfos.Add(@"es-ve", new DWCoreCultureInfo(new CultureInfo(@"es-VE"), ImageManager.Singleton.GetImage(FlagsImages.Venezuela)));
            m_DWCoreCultureInfos.Add(@"es-co", new DWCoreCultureInfo(new CultureInfo(@"es-CO"), ImageManager.Singleton.GetImage(FlagsImages.Colombia)));
            m_DWCoreCultureInfos.Add(@"es-pe", new DWCoreCultureInfo(new CultureInfo(@"es-PE"), ImageManager.Singleton.GetImage(FlagsImages.Peru)));
            m_DWCoreCultureInfos.Add(@"es-ar", new DWCoreCultureInfo(new CultureInfo(@"es-AR"), ImageManager.Singleton.GetImage(FlagsImages.Argentina)));
            m_DWCoreCultureInfos.Add(@"es-ec", new DWCoreCultureInfo(new CultureInfo(@"es-EC"), ImageManager.Singleton.GetImage(FlagsImages.Ecuador)));
            m_DWCoreCultureInfos.Add(@"es-cl", new DWCoreCultureInfo(new CultureInfo(@"es-CL"), ImageManager.Singleton.GetImage(FlagsImages.Chile)));
            m_DWCoreCultureInfos.Add(@"es-uy", new DWCoreCultureInfo(new CultureInfo(@"es-UY"), ImageManager.Singleton.GetImage(FlagsImages.Uruguay)));
            m_DWCoreCultureInfos.Add(@"es-py", new DWCoreCultureInfo(new CultureInfo(@"es-PY"), ImageManager.Singleton.GetImage(FlagsImages.Paraguay)));
            m_DWCoreCultureInfos.Add(@"es-bo", new DWCoreCultureInfo(new CultureInfo(@"es-BO"), ImageManager.Singleton.GetImage(FlagsImages.Bolivia)));
            m_DWCoreCultureInfos.Add(@"es-sv", new DWCoreCultureInfo(new CultureInfo(@"es-SV"), ImageManager.Singleton.GetImage(FlagsImages.ElSalvador)));
            m_DWCoreCultureInfos.Add(@"es-hn", new DWCoreCultureInfo(new CultureInfo(@"es-HN"), ImageManager.Singleton.GetImage(FlagsImages.Honduras)));
            m_DWCoreCultureInfos.Add(@"es-ni", new DWCoreCultureInfo(new CultureInfo(@"es-NI"), ImageManager.Singleton.GetImage(FlagsImages.Nicaragua)));
            m_DWCoreCultureInfos.Add(@"es-pr", new DWCoreCultureInfo(new CultureInfo(@"es-PR"), ImageManager.Singleton.GetImage(FlagsImages.PuertoRico)));
            m_DWCoreCultureInfos.Add(@"fi", new DWCoreCultureInfo(new CultureInfo(@"fi"), ImageManager.Singleton.GetImage(FlagsImages.Finnish)));
            m_DWCoreCultureInfos.Add(@"fi-fi", new DWCoreCultureInfo(new CultureInfo(@"fi-FI"), ImageManager.Singleton.GetImage(FlagsImages.Finnish)));
            m_DWCoreCultureInfos.Add(@"fr", new DWCoreCultureInfo(new CultureInfo(@"fr"), ImageManager.Singleton.GetImage(FlagsImages.French)));
            m_DWCoreCultureInfos.Add(@"fr-fr", new DWCoreCultureInfo(new CultureInfo(@"fr-FR"), ImageManager.Singleton.GetImage(FlagsImages.French)));
            m_DWCoreCultureInfos.Add(@"fr-be", new DWCoreCultureInfo(new CultureInfo(@"fr-BE"), ImageManager.Singleton.GetImage(FlagsImages.Belgium)));
            m_DWCoreCultureInfos.Add(@"fr-ca", new DWCoreCultureInfo(new CultureInfo(@"fr-CA"), ImageManager.Singleton.GetImage(FlagsImages.Canada)));
            m_DWCoreCultureInfos.Add(@"fr-ch", new DWCoreCultureInfo(new CultureInfo(@"fr-CH"), ImageManager.Singleton.GetImage(FlagsImages.GermanSwitzerland)));
            m_DWCoreCultureInfos.Add(@"fr-lu", new DWCoreCultureInfo(new CultureInfo(@"fr-LU"), ImageManager.Singleton.GetImage(FlagsImages.GermanLuxembourg)));
            m_DWCoreCultureInfos.Add(@"fr-mc", new DWCoreCultureInfo(new CultureInfo(@"fr-MC"), ImageManager.Singleton.GetImage(FlagsImages.Monaco)));
            m_DWCoreCultureInfos.Add(@"he", new DWCoreCultureInfo(new CultureInfo(@"he"), ImageManager.Singleton.GetImage(FlagsImages.Israel)));
            m_DWCoreCultureInfos.Add(@"he-il", new DWCoreCultureInfo(new CultureInfo(@"he-IL"), ImageManager.Singleton.GetImage(FlagsImages.Israel)));
            m_DWCoreCultureInfos.Add(@"hu", new DWCoreCultureInfo(new CultureInfo(@"hu"), ImageManager.Singleton.GetImage(FlagsImages.Hungarian)));
            m_DWCoreCultureInfos.Add(@"hu-hu", new DWCoreCultureInfo(new CultureInfo(@"hu-HU"), ImageManager.Singleton.GetImage(FlagsImages.Hungarian)));
            m_DWCoreCultureInfos.Add(@"is", new DWCoreCultureInfo(new CultureInfo(@"is"), ImageManager.Singleton.GetImage(FlagsImages.Icelandic)));
            m_DWCoreCultureInfos.Add(@"is-is", new DWCoreCultureInfo(new CultureInfo(@"is-IS"), ImageManager.Singleton.GetImage(FlagsImages.Icelandic)));
            m_DWCoreCultureInfos.Add(@"it", new DWCoreCultureInfo(new CultureInfo(@"it"), ImageManager.Singleton.GetImage(FlagsImages.Italian)));
            m_DWCoreCultureInfos.Add(@"it-it", new DWCoreCultureInfo(new CultureInfo(@"it-IT"), ImageManager.Singleton.GetImage(FlagsImages.Italian)));
            m_DWCoreCultureInfos.Add(@"it-ch", new DWCoreCultureInfo(new CultureInfo(@"it-CH"), ImageManager.Singleton.GetImage(FlagsImages.Italian)));
            m_DWCoreCultureInfos.Add(@"ja", new DWCoreCultureInfo(new CultureInfo(@"ja"), ImageManager.Singleton.GetImage(FlagsImages.Japanese)));
            m_DWCoreCultureInfos.Add(@"ja-jp", new DWCoreCultureInfo(new CultureInfo(@"ja-JP"), ImageManager.Singleton.GetImage(FlagsImages.Japanese)));
            m_DWCoreCultureInfos.Add(@"ko", new DWCoreCultureInfo(new CultureInfo(@"ko"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"ko-kr", new DWCoreCultureInfo(new CultureInfo(@"ko-KR"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"nl", new DWCoreCultureInfo(new CultureInfo(@"nl"), ImageManager.Singleton.GetImage(FlagsImages.NetherlandsNetherlands)));
            m_DWCoreCultureInfos.Add(@"nl-nl", new DWCoreCultureInfo(new CultureInfo(@"nl-NL"), ImageManager.Singleton.GetImage(FlagsImages.NetherlandsNetherlands)));
            m_DWCoreCultureInfos.Add(@"nl-be", new DWCoreCultureInfo(new CultureInfo(@"nl-BE"), ImageManager.Singleton.GetImage(FlagsImages.NetherlandsNetherlands)));
            m_DWCoreCultureInfos.Add(@"no", new DWCoreCultureInfo(new CultureInfo(@"no"), ImageManager.Singleton.GetImage(FlagsImages.Norway)));
            m_DWCoreCultureInfos.Add(@"nb-no", new DWCoreCultureInfo(new CultureInfo(@"nb-NO"), ImageManager.Singleton.GetImage(FlagsImages.Norway)));
            m_DWCoreCultureInfos.Add(@"nn-no", new DWCoreCultureInfo(new CultureInfo(@"nn-NO"), ImageManager.Singleton.GetImage(FlagsImages.Norway)));
            m_DWCoreCultureInfos.Add(@"pl", new DWCoreCultureInfo(new CultureInfo(@"pl"), ImageManager.Singleton.GetImage(FlagsImages.Poland)));
            m_DWCoreCultureInfos.Add(@"pl-pl", new DWCoreCultureInfo(new CultureInfo(@"pl-PL"), ImageManager.Singleton.GetImage(FlagsImages.Poland)));
            m_DWCoreCultureInfos.Add(@"pt", new DWCoreCultureInfo(new CultureInfo(@"pt"), ImageManager.Singleton.GetImage(FlagsImages.Portugal)));
            m_DWCoreCultureInfos.Add(@"pt-br", new DWCoreCultureInfo(new CultureInfo(@"pt-BR"), ImageManager.Singleton.GetImage(FlagsImages.Brazil)));
            m_DWCoreCultureInfos.Add(@"pt-pt", new DWCoreCultureInfo(new CultureInfo(@"pt-PT"), ImageManager.Singleton.GetImage(FlagsImages.Portugal)));
            m_DWCoreCultureInfos.Add(@"ro", new DWCoreCultureInfo(new CultureInfo(@"ro"), ImageManager.Singleton.GetImage(FlagsImages.Romanian)));
            m_DWCoreCultureInfos.Add(@"ro-ro", new DWCoreCultureInfo(new CultureInfo(@"ro-RO"), ImageManager.Singleton.GetImage(FlagsImages.Romanian)));
            m_DWCoreCultureInfos.Add(@"ru", new DWCoreCultureInfo(new CultureInfo(@"ru"), ImageManager.Singleton.GetImage(FlagsImages.Russian)));
            m_DWCoreCultureInfos.Add(@"ru-ru", new DWCoreCultureInfo(new CultureInfo(@"ru-RU"), ImageManager.Singleton.GetImage(FlagsImages.Russian)));
            m_DWCoreCultureInfos.Add(@"hr", new DWCoreCultureInfo(new CultureInfo(@"hr"), ImageManager.Singleton.GetImage(FlagsImages.Croatian)));
            m_DWCoreCultureInfos.Add(@"hr-hr", new DWCoreCultureInfo(new CultureInfo(@"hr-HR"), ImageManager.Singleton.GetImage(FlagsImages.Croatian)));

            //Not Supported on multi OS
            try
            {
                // Same guarded pattern as "en-cb". Each of the two Serbian script variants has its
                // own try block, so one can fail while the other is still added.
                m_DWCoreCultureInfos.Add(@"sr-sp-latn", new DWCoreCultureInfo(new CultureInfo(@"sr-SP-Latn"), ImageManager.Singleton.GetImage(FlagsImages.Serbia)));
            }
            catch(System.ArgumentException)
            {
                //Ignore
            }

            //Not Supported on multi OS
            try
            {
                m_DWCoreCultureInfos.Add(@"sr-sp-cyrl", new DWCoreCultureInfo(new CultureInfo(@"sr-SP-Cyrl"), ImageManager.Singleton.GetImage(FlagsImages.Serbia)));
            }
            catch(System.ArgumentException)
            {
                //Ignore
            }

            m_DWCoreCultureInfos.Add(@"sk", new DWCoreCultureInfo(new CultureInfo(@"sk"), ImageManager.Singleton.GetImage(FlagsImages.Slovakia)));
            m_DWCoreCultureInfos.Add(@"sk-sk", new DWCoreCultureInfo(new CultureInfo(@"sk-SK"), ImageManager.Singleton.GetImage(FlagsImages.Slovakia)));
            m_DWCoreCultureInfos.Add(@"sq", new DWCoreCultureInfo(new CultureInfo(@"sq"), ImageManager.Singleton.GetImage(FlagsImages.Albania)));
            m_DWCoreCultureInfos.Add(@"sq-al", new DWCoreCultureInfo(new CultureInfo(@"sq-AL"), ImageManager.Singleton.GetImage(FlagsImages.Albania)));
            m_DWCoreCultureInfos.Add(@"sv", new DWCoreCultureInfo(new CultureInfo(@"sv"), ImageManager.Singleton.GetImage(FlagsImages.Sweden)));
            m_DWCoreCultureInfos.Add(@"sv-se", new DWCoreCultureInfo(new CultureInfo(@"sv-SE"), ImageManager.Singleton.GetImage(FlagsImages.Sweden)));
            m_DWCoreCultureInfos.Add(@"sv-fi", new DWCoreCultureInfo(new CultureInfo(@"sv-FI"), ImageManager.Singleton.GetImage(FlagsImages.Sweden)));
            m_DWCoreCultureInfos.Add(@"th", new DWCoreCultureInfo(new CultureInfo(@"th"), ImageManager.Singleton.GetImage(FlagsImages.Thailand)));
            m_DWCoreCultureInfos.Add(@"th-th", new DWCoreCultureInfo(new CultureInfo(@"th-TH"), ImageManager.Singleton.GetImage(FlagsImages.Thailand)));
            m_DWCoreCultureInfos.Add(@"tr", new DWCoreCultureInfo(new CultureInfo(@"tr"), ImageManager.Singleton.GetImage(FlagsImages.Turkey)));
            m_DWCoreCultureInfos.Add(@"tr-tr", new DWCoreCultureInfo(new CultureInfo(@"tr-TR"), ImageManager.Singleton.GetImage(FlagsImages.Turkey)));
            m_DWCoreCultureInfos.Add(@"ur", new DWCoreCultureInfo(new CultureInfo(@"ur"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"ur-pk", new DWCoreCultureInfo(new CultureInfo(@"ur-PK"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"id", new DWCoreCultureInfo(new CultureInfo(@"id"), ImageManager.Singleton.GetImage(FlagsImages.Indonesia)));
            m_DWCoreCultureInfos.Add(@"id-id", new DWCoreCultureInfo(new CultureInfo(@"id-ID"), ImageManager.Singleton.GetImage(FlagsImages.Indonesia)));            
            m_DWCoreCultureInfos.Add(@"uk", new DWCoreCultureInfo(new CultureInfo(@"uk"), ImageManager.Singleton.GetImage(FlagsImages.Ukraine)));
            m_DWCoreCultureInfos.Add(@"uk-ua", new DWCoreCultureInfo(new CultureInfo(@"uk-UA"), ImageManager.Singleton.GetImage(FlagsImages.Ukraine)));
            m_DWCoreCultureInfos.Add(@"be", new DWCoreCultureInfo(new CultureInfo(@"be"), ImageManager.Singleton.GetImage(FlagsImages.Ukraine)));
            m_DWCoreCultureInfos.Add(@"be-by", new DWCoreCultureInfo(new CultureInfo(@"be-BY"), ImageManager.Singleton.GetImage(FlagsImages.Ukraine)));
            m_DWCoreCultureInfos.Add(@"sl", new DWCoreCultureInfo(new CultureInfo(@"sl"), ImageManager.Singleton.GetImage(FlagsImages.Slovenia)));
            m_DWCoreCultureInfos.Add(@"sl-si", new DWCoreCultureInfo(new CultureInfo(@"sl-SI"), ImageManager.Singleton.GetImage(FlagsImages.Slovenia)));
            m_DWCoreCultureInfos.Add(@"et", new DWCoreCultureInfo(new CultureInfo(@"et"), ImageManager.Singleton.GetImage(FlagsImages.Estonia)));
            m_DWCoreCultureInfos.Add(@"et-ee", new DWCoreCultureInfo(new CultureInfo(@"et-EE"), ImageManager.Singleton.GetImage(FlagsImages.Estonia)));
            m_DWCoreCultureInfos.Add(@"lv", new DWCoreCultureInfo(new CultureInfo(@"lv"), ImageManager.Singleton.GetImage(FlagsImages.Latvia)));
            m_DWCoreCultureInfos.Add(@"lv-lv", new DWCoreCultureInfo(new CultureInfo(@"lv-LV"), ImageManager.Singleton.GetImage(FlagsImages.Latvia)));
            m_DWCoreCultureInfos.Add(@"lt", new DWCoreCultureInfo(new CultureInfo(@"lt"), ImageManager.Singleton.GetImage(FlagsImages.Lithuania)));
            m_DWCoreCultureInfos.Add(@"lt-lt", new DWCoreCultureInfo(new CultureInfo(@"lt-LT"), ImageManager.Singleton.GetImage(FlagsImages.Lithuania)));
            m_DWCoreCultureInfos.Add(@"fa", new DWCoreCultureInfo(new CultureInfo(@"fa"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"fa-ir", new DWCoreCultureInfo(new CultureInfo(@"fa-IR"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"vi", new DWCoreCultureInfo(new CultureInfo(@"vi"), ImageManager.Singleton.GetImage(FlagsImages.VietNam)));
            m_DWCoreCultureInfos.Add(@"vi-vn", new DWCoreCultureInfo(new CultureInfo(@"vi-VN"), ImageManager.Singleton.GetImage(FlagsImages.VietNam)));
            m_DWCoreCultureInfos.Add(@"hy", new DWCoreCultureInfo(new CultureInfo(@"hy"), ImageManager.Singleton.GetImage(FlagsImages.Armenia)));
            m_DWCoreCultureInfos.Add(@"hy-am", new DWCoreCultureInfo(new CultureInfo(@"hy-AM"), ImageManager.Singleton.GetImage(FlagsImages.Armenia)));
            m_DWCoreCultureInfos.Add(@"az", new DWCoreCultureInfo(new CultureInfo(@"az"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));

            //Not support on multi OS
            try
            {
                // Only the script-specific Azerbaijani names are guarded, while plain "az" above
                // is added without a guard. Each name is guarded separately, so the Cyrillic
                // variant is still tried when the Latin one fails.
                m_DWCoreCultureInfos.Add(@"az-az-latn", new DWCoreCultureInfo(new CultureInfo(@"az-AZ-Latn"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            }
            catch(System.ArgumentException)
            {
                //Ignore
            }

            //Not support on multi OS
            try
            {
                m_DWCoreCultureInfos.Add(@"az-az-cyrl", new DWCoreCultureInfo(new CultureInfo(@"az-AZ-Cyrl"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            }
            catch(System.ArgumentException)
            {
                //Ignore
            }
            
            m_DWCoreCultureInfos.Add(@"eu", new DWCoreCultureInfo(new CultureInfo(@"eu"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"eu-es", new DWCoreCultureInfo(new CultureInfo(@"eu-ES"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"mk", new DWCoreCultureInfo(new CultureInfo(@"mk"), ImageManager.Singleton.GetImage(FlagsImages.Macedonia)));
            m_DWCoreCultureInfos.Add(@"mk-mk", new DWCoreCultureInfo(new CultureInfo(@"mk-MK"), ImageManager.Singleton.GetImage(FlagsImages.Macedonia)));
            m_DWCoreCultureInfos.Add(@"af", new DWCoreCultureInfo(new CultureInfo(@"af"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"af-za", new DWCoreCultureInfo(new CultureInfo(@"af-ZA"), ImageManager.Singleton.GetImage(FlagsImages.SouthAfrica)));
            m_DWCoreCultureInfos.Add(@"ka", new DWCoreCultureInfo(new CultureInfo(@"ka"), ImageManager.Singleton.GetImage(FlagsImages.Georgia)));
            m_DWCoreCultureInfos.Add(@"ka-ge", new DWCoreCultureInfo(new CultureInfo(@"ka-GE"), ImageManager.Singleton.GetImage(FlagsImages.Georgia)));
            m_DWCoreCultureInfos.Add(@"fo", new DWCoreCultureInfo(new CultureInfo(@"fo"), ImageManager.Singleton.GetImage(FlagsImages.FaroeIslands)));
            m_DWCoreCultureInfos.Add(@"fo-fo", new DWCoreCultureInfo(new CultureInfo(@"fo-FO"), ImageManager.Singleton.GetImage(FlagsImages.FaroeIslands)));
            m_DWCoreCultureInfos.Add(@"hi", new DWCoreCultureInfo(new CultureInfo(@"hi"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"hi-in", new DWCoreCultureInfo(new CultureInfo(@"hi-IN"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"ms", new DWCoreCultureInfo(new CultureInfo(@"ms"), ImageManager.Singleton.GetImage(FlagsImages.Malaysia)));
            m_DWCoreCultureInfos.Add(@"ms-my", new DWCoreCultureInfo(new CultureInfo(@"ms-MY"), ImageManager.Singleton.GetImage(FlagsImages.Malaysia)));
            m_DWCoreCultureInfos.Add(@"ms-bn", new DWCoreCultureInfo(new CultureInfo(@"ms-BN"), ImageManager.Singleton.GetImage(FlagsImages.Brunei)));
            m_DWCoreCultureInfos.Add(@"kk", new DWCoreCultureInfo(new CultureInfo(@"kk"), ImageManager.Singleton.GetImage(FlagsImages.Kazakistan)));
            m_DWCoreCultureInfos.Add(@"kk-kz", new DWCoreCultureInfo(new CultureInfo(@"kk-KZ"), ImageManager.Singleton.GetImage(FlagsImages.Kazakistan)));
            m_DWCoreCultureInfos.Add(@"ky", new DWCoreCultureInfo(new CultureInfo(@"ky"), ImageManager.Singleton.GetImage(FlagsImages.Kyrgyzstan)));
            m_DWCoreCultureInfos.Add(@"sw", new DWCoreCultureInfo(new CultureInfo(@"sw"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"sw-ke", new DWCoreCultureInfo(new CultureInfo(@"sw-KE"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"uz", new DWCoreCultureInfo(new CultureInfo(@"uz"), ImageManager.Singleton.GetImage(FlagsImages.Uzbekistan)));

            //Not support on multi OS
            try
            {
                // The Uzbek script variants are guarded one by one, while plain "uz" above is
                // added without a guard and would abort Init if it failed.
                m_DWCoreCultureInfos.Add(@"uz-uz-latn", new DWCoreCultureInfo(new CultureInfo(@"uz-UZ-Latn"), ImageManager.Singleton.GetImage(FlagsImages.Uzbekistan)));
            }
            catch(System.ArgumentException)
            {
                //Ignore
            }

            //Not support on multi OS
            try
            {
                m_DWCoreCultureInfos.Add(@"uz-uz-cyrl", new DWCoreCultureInfo(new CultureInfo(@"uz-UZ-Cyrl"), ImageManager.Singleton.GetImage(FlagsImages.Uzbekistan)));
            }
            catch(System.ArgumentException)
            {
                //Ignore
            }
            
            //Not support on multi OS
            try
            {
                // Both Adds share one try block. If "tt" fails, neither entry is added; if only
                // "tt-ru" fails, the "tt" entry already added stays in the table.
                m_DWCoreCultureInfos.Add(@"tt", new DWCoreCultureInfo(new CultureInfo(@"tt"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
                m_DWCoreCultureInfos.Add(@"tt-ru", new DWCoreCultureInfo(new CultureInfo(@"tt-RU"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            }
            catch(System.ArgumentException)
            {
                //Ignore
            }
            // "pa" is added without a guard, while "pa-in" below is guarded on its own. A system
            // lacking "pa" therefore aborts Init here, whereas a missing "pa-in" is simply
            // skipped.
            m_DWCoreCultureInfos.Add(@"pa", new DWCoreCultureInfo(new CultureInfo(@"pa"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            //Not support on multi OS
            try
            {
                m_DWCoreCultureInfos.Add(@"pa-in", new DWCoreCultureInfo(new CultureInfo(@"pa-IN"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            }
            catch(System.ArgumentException)
            {
                //Ignore
            }
            m_DWCoreCultureInfos.Add(@"gu", new DWCoreCultureInfo(new CultureInfo(@"gu"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"gu-in", new DWCoreCultureInfo(new CultureInfo(@"gu-IN"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"ta", new DWCoreCultureInfo(new CultureInfo(@"ta"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"ta-in", new DWCoreCultureInfo(new CultureInfo(@"ta-IN"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"te", new DWCoreCultureInfo(new CultureInfo(@"te"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"te-in", new DWCoreCultureInfo(new CultureInfo(@"te-IN"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"kn", new DWCoreCultureInfo(new CultureInfo(@"kn"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"kn-in", new DWCoreCultureInfo(new CultureInfo(@"kn-IN"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"mr", new DWCoreCultureInfo(new CultureInfo(@"mr"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"mr-in", new DWCoreCultureInfo(new CultureInfo(@"mr-IN"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            //Not support on multi OS
            try
            {
                // Shared try block as with "tt": a failure on "sa" also skips "sa-in", and a
                // failure on "sa-in" keeps "sa".
                m_DWCoreCultureInfos.Add(@"sa", new DWCoreCultureInfo(new CultureInfo(@"sa"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
                m_DWCoreCultureInfos.Add(@"sa-in", new DWCoreCultureInfo(new CultureInfo(@"sa-IN"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            }
            catch(System.ArgumentException)
            {
                //Ignore
            }
            m_DWCoreCultureInfos.Add(@"mn", new DWCoreCultureInfo(new CultureInfo(@"mn"), ImageManager.Singleton.GetImage(FlagsImages.Mongolia)));
            m_DWCoreCultureInfos.Add(@"mn-mn", new DWCoreCultureInfo(new CultureInfo(@"mn-MN"), ImageManager.Singleton.GetImage(FlagsImages.Mongolia)));
            m_DWCoreCultureInfos.Add(@"gl", new DWCoreCultureInfo(new CultureInfo(@"gl"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"gl-es", new DWCoreCultureInfo(new CultureInfo(@"gl-ES"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"kok", new DWCoreCultureInfo(new CultureInfo(@"kok"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            m_DWCoreCultureInfos.Add(@"kok-in", new DWCoreCultureInfo(new CultureInfo(@"kok-IN"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            //Not support on multi OS
            try
            {
                // These two entries pass the Syria flag with false as the third argument, unlike
                // "ar-sy" above, which uses the two-argument form. They share one try block, so a
                // failure on "syr" skips "syr-sy".
                m_DWCoreCultureInfos.Add(@"syr", new DWCoreCultureInfo(new CultureInfo(@"syr"), ImageManager.Singleton.GetImage(FlagsImages.Syria), false));
                m_DWCoreCultureInfos.Add(@"syr-sy", new DWCoreCultureInfo(new CultureInfo(@"syr-SY"), ImageManager.Singleton.GetImage(FlagsImages.Syria), false));
            }
            catch(System.ArgumentException)
            {
                //Ignore
            }
            
            //Not support on multi OS
            try
            {
                // "div" and "div-mv" sit in separate try blocks, so "div-mv" is still attempted
                // when "div" fails.
                m_DWCoreCultureInfos.Add(@"div", new DWCoreCultureInfo(new CultureInfo(@"div"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            }
            catch(System.ArgumentException)
            {
                //Ignore
            }

            //Not support on multi OS
            try
            {
                m_DWCoreCultureInfos.Add(@"div-mv", new DWCoreCultureInfo(new CultureInfo(@"div-MV"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));
            }
            catch(System.ArgumentException)
            {
                //Ignore
            }

            // After "sr", Init adds the invariant culture under the empty-string key, which sorts
            // first in the keyed table and is what GetDWCoreCultureInfo("") returns. It is the
            // only entry given true as third argument. Sort runs after that, and only then does
            // m_Ret become non-null.
            m_DWCoreCultureInfos.Add(@"sr", new DWCoreCultureInfo(new CultureInfo(@"sr"), ImageManager.Singleton.GetImage(FlagsImages.Arabic), false));

            //An "invariant culture" who is culture insensitive when using it
            m_DWCoreCultureInfos.Add(string.Empty, new DWCoreCultureInfo(new CultureInfo(string.Empty), ImageManager.Singleton.GetImage(FlagsImages.Arabic), true));

            //Sort the result collection.
            Sort();
        }

        /// <summary>
        /// Sort by name.
        /// </summary>
        private static void Sort()
        {  
            // Temporary table keyed by DisplayName, ordered by SortedList's default comparer. The
            // resulting order of m_Ret follows the display names and string comparison of the
            // culture that is current when Init runs.
            System.Collections.SortedList oSortedList = new System.Collections.SortedList();

            // Values are enumerated in the key order of the keyed table. Among entries with an
            // equal DisplayName, the one whose culture-name key sorts first is therefore visited
            // first.
            foreach(DWCoreCultureInfo oDWCoreCultureInfo in m_DWCoreCultureInfos.Values)
            {
                // Keeps only the first entry per display name, since SortedList.Add would throw on
                // a duplicate key. For example, if keys "xx" and "xx-yy" both had the display name
                // "Foo", "xx" is kept. "xx-yy" is still found by name through GetDWCoreCultureInfo
                // but has no position in m_Ret or in ImageList.
                if(!oSortedList.ContainsKey(oDWCoreCultureInfo.CultureInfo.DisplayName))
                {
                    oSortedList.Add(oDWCoreCultureInfo.CultureInfo.DisplayName,oDWCoreCultureInfo);   
                }
            }

            // Copies the values into an ArrayList in display-name order. Assigning m_Ret is what
            // marks the catalog as built for every null check in this class.
            m_Ret = new ArrayList(oSortedList.Values);
        }

        /// <summary>
        /// Return an array culter infos collection supported by the DWCore Libary like System.Culterinfo but enriched
        /// with flags informations etc.
        /// </summary>
        /// <returns></returns>
        public static ArrayList GetDWCoreCultureInfos()
        {
            // Callers receive the shared list itself, so adding, removing or reordering items
            // through it changes what every later caller sees. It also shifts the indexes that
            // ImageList and GetDWCoreCulterInfoImageIndex rely on.
            if(m_Ret == null)
            {
                Init();
            }

            // Repeated calls return the same ArrayList instance built by the first successful
            // Init.
            return m_Ret;
        }

        /// <summary>
        /// Return s a culter info enable by the DWCore Libary like System.Culterinfo but enriched
        /// with flags informations etc.
        /// </summary>
        /// <param name="sCulterID">Culter id. Example "en-us"</param>
        /// <returns></returns>
        public static DWCoreCultureInfo GetDWCoreCultureInfo(string sCulterID)
        {
            // The guard checks m_Ret rather than the keyed table, because the keyed table is
            // already non-null after an Init that stopped part way. That case triggers a full
            // rebuild here.
            if(m_Ret == null)
            {
                Init();
            }           

            DWCoreCultureInfo oDWCoreCultureInfo = null;

            try
            {
                // Lowercasing with the invariant culture makes lookups ignore case, so "EN-US"
                // becomes "en-us", and keeps the result independent of the current culture's
                // casing rules. A null sCulterID throws NullReferenceException here, and the catch
                // below rethrows it.
                if(!m_DWCoreCultureInfos.ContainsKey(sCulterID.ToLower(CultureInfo.InvariantCulture)))
                {                  
                    //Exception
                    throw new DWCoreException(AlnoLix.Resource.Strings_Exceptions.Exp_DWCoreCulterInfo_CultureNotPartOfCollection,new object[]{sCulterID});
                }

                // The key is known to exist at this point, so the cast receives the
                // DWCoreCultureInfo stored by Init.
                oDWCoreCultureInfo = (DWCoreCultureInfo)m_DWCoreCultureInfos[sCulterID.ToLower(CultureInfo.InvariantCulture)];
            }
            catch(System.Exception oException)
            {          
                // On any exception the local result is cleared and the same exception object is
                // thrown again. Callers get either the DWCoreException for an unknown name or
                // whatever the lookup raised; an unknown name never produces a null return.
                oDWCoreCultureInfo = null;
                throw oException;
            }

            return oDWCoreCultureInfo;
        }

        /// <summary>
        /// Returns a culter info image index in the collection an enable by the DWCore Libary like
        /// System.Culterinfo but enriched with flags informations etc.
        /// </summary>
        /// <param name="sCulterID">Culter id. Example "en-us"</param>
        /// <returns></returns>
        public static int GetDWCoreCulterInfoImageIndex(string sCulterID)
        {
            // -1 is returned when the name is not a key, the same value IndexOf gives for an item
            // not in the list.
            int imgIdx = -1;

            // Same lazy-initialisation guard as the other public members. It makes sure both
            // tables exist before they are read below.
            if(m_Ret == null)
            {
                Init();
            }
            
            // The key is checked first so that an unknown name yields -1 instead of the
            // DWCoreException that GetDWCoreCultureInfo throws. A null sCulterID still throws when
            // it is lowercased.
            if(m_DWCoreCultureInfos.ContainsKey(sCulterID.ToLower(CultureInfo.InvariantCulture)))
            {
                // For example, "EN-US" lowercases to "en-us", which is a key, so
                // GetDWCoreCultureInfo returns the stored object and IndexOf finds its position in
                // the display-name-ordered list. If Sort dropped that entry as a display-name
                // duplicate, IndexOf gives -1 even though the key exists. Lowercasing twice gives
                // the same key.
                imgIdx = GetDWCoreCultureInfos().IndexOf(GetDWCoreCultureInfo(sCulterID.ToLower(CultureInfo.InvariantCulture)));
            }

            // ImageList is filled from m_Ret in the same order, so this index also selects this
            // culture's flag in ImageList.
            return imgIdx;  
        }

        #endregion //Methods
    }
}
