/*
 * Declares three enumerations of named int constants for labelling images: a large general set, a
 * set with one entry, and a set of flags. Members without an initializer take consecutive values
 * from zero in the order written, so a member's position fixes its number. FlagsImages also has a
 * second block of members, each assigned to an earlier flag member, so those names share existing
 * values instead of adding new ones. The types hold no state and need no particular order of
 * calls.
 */
using System;
using System.Resources;
using System.Drawing;

namespace AlnoLix.Resource
{
    /// <summary>
    /// No base type is given, so the underlying type is int. No member has an initializer, so
    /// values run 0, 1, 2 and onward by position. Appending members at the end leaves every earlier
    /// value unchanged. Inserting, removing or reordering a member anywhere else shifts the value
    /// of every member after it, which changes what any stored number, serialized integer or array
    /// indexed by the value refers to. Names added at the end can be grouped under comments, as the
    /// two existing groups are, without affecting any values.
    /// </summary>
    public enum Images 
    {
        /// <summary>
        /// ColumnAdd is 0, which is also the default of any Images field or array element that was
        /// never assigned. An uninitialised Images therefore reads as ColumnAdd and not as Unknown
        /// or as some "none" value. Configuration is 1, Connection 2, and so on. Some names differ
        /// only in case, such as Help and help, Refresh and refresh, and Sso and sso. C# treats
        /// these as separate members with separate values, but a lookup that ignores case, such as
        /// Enum.Parse with ignoreCase set, cannot tell them apart.
        /// </summary>
        ColumnAdd
        , Configuration
        , Connection
        , Consolidation
        , CosConnected
        , CosDisconnected
        , DatabaseAlea
        , DatabaseConnected
        , DatabaseDisconnected
        , DataExport
        , DataImport
        , Error
        , ExclamationInfo
        , Exclamation
        , Filter
        , FolderClosed
        , Group
        , Icon
        , DorverenGroup
        , DorverenUser
        , LdapGroup
        , LdapUser
        , Ldap
        , LogService
        , Log
        , ManageConfigFile
        , ManageDatabaseAliases
        , ManageMediaFiles
        , Model
        , MyComputer
        , MyNetworkPlaces
        , Project
        , Provider
        , QuestionMark
        , QuestionWarning
        , ReportCatalogOV
        , ReportCatalog
        , Reporting
        , ReportSettings
        , Repository
        , RowAdd
        , SampleGroup
        , SampleUser
        , Sample
        , ServerLog
        , Sso
        , StringTranslate
        , Tool
        , UserLog
        , User
        , VisualFramework
        , WindowsGroup
        , WindowsUser
        , Windows
        , Report
        , NavigationBlue
        , NavigationRed
        , BPAGroup
        , BPAUser
        , Accept
        , AddDorverenRole
        , Add
        , Application
        , ArrowDown
        , ArrowUp
        , AuthorizationObject
        , CheckIn
        , CheckOut
        , Check
        , CheckFull
        , Collapse
        , ColumnRemove
        , Continue
        , CustomGroup
        , CustomUser
        , Delete
        , EffectivePermission
        , Expand
        , Export
        , Find
        , FolderOpened
        , Forbidden
        , Garbage
        , Help
        , Import
        , AcceptClickable
        , Info
        , KeyConditional
        , KeyConstraint
        , Key
        , Linkset
        , New
        , ObjectAdd
        , ObjectProperty
        , ObjectSort
        , Object
        , Pause
        , PermissionListing
        , Picture
        , ProcessRefresh
        , Properties
        , RefreshCancel
        , Refresh
        , RefreshAll
        , Remove
        , Roles
        , Role
        , RowRemove
        , Save
        , SearchOff
        , Search
        , SecurityListing
        , SqlServer
        , Start
        , Stop
        , Unknown
        , Languages
        , Pov
        , Text
        , EmptyClickable
        , LinksetClickable
        , Edit
        , Btn_SelectObject
        , CatalogLogon16
        , Common_Checkin
        , Common_Collapse
        , Common_Data
        , Common_Expand
        , Common_Help
        , Common_ModifiedObj
        , Common_NewObj
        , Common_Properties
        , Common_Refresh
        , Common_System
        , Common_Undo
        , Common_Users
        , DWSystemPermissionValidSmallIcon
        , D_GeneralImage
        , D_LogicalColumnImage
        , D_LogicalTableImage
        , D_PhysicalColumnImage
        , DesignObjects_PointOfView_vimg_standard
        , DesignObjects_Text_vimg_standard
        , ElementDirectoryOrArray
        , FILTER_OFF
        , FILTER_ON
        , Filter_Active_Indicator
        , Folder_vimg_folder
        , GO_NEXT
        , GO_PREVIOUS
        , HelpSmall
        , HelpTopic
        , Hide
        , InfoIcon
        , Left
        , MF_Add
        , MF_Delete
        , MF_Export
        , MF_Filter
        , MF_Icon
        , MF_Picture
        , MF_Refresh
        , MF_Replace
        , MF_Unknown
        , Memo
        , Move_Left
        , Move_Right
        , ProgramConfiguration
        , Progress_Background
        , Progress_PointList
        , Report_vimg_ReportPanelEditor
        , Right
        , Security
        , Security_role_48
        , SettingsAdmin
        , SsoUser
        , SsoUserGroup
        , SsoUserNoSecurityServer
        , SystemPermissionSmallIcon
        , TabSecurityServer
        , TabUsersGroups
        , TiAddTranslation
        , TiExport
        , TiHelp
        , TiImport
        , TiLanguages
        , TiRefresh
        , TiRefreshAll
        , TiRemove
        , TiSearch
        , TiStringFolderName
        , TiStringPointOfView
        , TiStringReportName
        , TiText
        , Translate
        , Warn
        , check_glow
        , help
        , obsoleteusr
        , refresh
        // Named by the admin snap-in (138).
        , AddItem
        , AleaBW
        , Browse
        , Browse16
        , Button_Load
        , ClosedFolder
        , ConfigurationImage
        , Configurations
        , ConsolidationImage
        , DWLiveBroker_GreenEnable16x16
        , DWLiveBroker_GreenGo16x16
        , DWLiveBroker_RedStop16x16
        , DataBaseTable
        , DataSource
        , DataSources
        , Database
        , DatabaseDisabled
        , DatabaseFourByTableNormal16X16
        , Default1
        , DefaultAdd
        , Deletesever
        , DependancyLine
        , DependancyLinkFull
        , DotMaxAmpLeft
        , DotMaxAmpRight
        , Entities
        , FileFolder
        , Filter2
        , Filters
        , Folder
        , FolderRegistrations16
        , FolderSearch
        , Helpfile
        , HelpfileDisabled
        , Helpfiles
        , Image_IRMMC
        , Image_OpenFile
        , Inherit
        , InheritIndicator
        , Jobs
        , Logs
        , MEDIAFILE_16
        , MenuItem_AddRepositoryRegistration
        , MenuItem_EditRepositoryRegistration
        , MenuItem_Refresh
        , MenuItem_RemoveRepositoryRegistration
        , NotDependant
        , Note16x16
        , ObjectDisabled
        , ObjectEnabled
        , REPORTING_ONVISION_16
        , REPORTING_VISUALREPORT_16
        , RemotingServer
        , RemoveProperty
        , RepositoryDefinition
        , RepositoryMonitorAccount
        , Schedule
        , Schedules
        , Security_Drive
        , Server
        , ServiceGroup
        , Settings
        , Stores
        , TechProperties
        , Utility
        , WebServices
        , _16X16_Filter
        , _32X32_Filters
        , _32X32_Filters_System_Scope
        , _32X32_Log_Service_Filters
        , dbalias
        , sso
        // Named by the scheduler administration (100).
        , Cos
        , World
        , DES_StartButtonIcon16x16
        , DES_StopButtonIcon16x16
        , DES_ToolbarRefreshIcon16x16
    };

    /// <summary>
    /// This is a separate enum with its own numbering, independent of Images.
    /// SpecialImages.RepositoryWizard and Images.ColumnAdd both have the value 0, but the compiler
    /// will not let one stand for the other without a cast. Passing one type where the other is
    /// expected therefore fails at compile time instead of silently picking the image at the same
    /// number.
    /// </summary>
    public enum SpecialImages
    {
        /// <summary>
        /// RepositoryWizard is the only member and has the value 0, so it is also the default value
        /// of the type. An unassigned SpecialImages field or array element equals RepositoryWizard.
        /// Any other number cast to SpecialImages is still a legal value, but it has no name, and
        /// ToString returns the digits.
        /// </summary>
        RepositoryWizard
    };

    /// <summary>
    /// Despite its name, the type has no Flags attribute, and its values are consecutive ints, not
    /// bits, so combining members with | gives meaningless results. The alias block makes several
    /// names share one value. FlagSaudiArabia, Arabic and ArabicSaudiArabia are all the same
    /// constant, and FlagGeneric is shared with Ecuador and Uruguay. For such a value, ToString and
    /// Enum.GetName may return any one of its names. A switch cannot have case labels for both an
    /// alias and its target, because the compiler sees them as the same constant. Enum.GetValues
    /// returns one entry per member, so shared values appear more than once.
    /// </summary>
    public enum FlagsImages
    {
        /// <summary>
        /// FlagAfghanistan is 0, FlagAlbania 1, and so on through FlagZimbabwe, FlagEu and
        /// FlagGeneric, which are the last three members with implicit values. FlagEmpty sits in
        /// alphabetical order among the countries, so it has an ordinary consecutive value, not 0.
        /// New flags need to go after FlagGeneric and before the alias block to get fresh numbers.
        /// The aliases name their targets rather than numbers, so they follow any shift
        /// automatically. A member added after Zimbabwe without an initializer would take
        /// FlagZimbabwe + 1, which is FlagEu's value, and so would silently become one more name
        /// for FlagEu.
        /// </summary>
        FlagAfghanistan
        , FlagAlbania
        , FlagAlgeria
        , FlagAmericanSamoa
        , FlagAndorra
        , FlagAngola
        , FlagAnguilla
        , FlagAntiguaAndBarbuda
        , FlagArgentina
        , FlagArmenia
        , FlagAruba
        , FlagAustralia
        , FlagAustria
        , FlagAzerbaijan
        , FlagBahamas
        , FlagBahrain
        , FlagBangladesh
        , FlagBarbados
        , FlagBelarus
        , FlagBelgium
        , FlagBelize
        , FlagBenin
        , FlagBermuda
        , FlagBhutan
        , FlagBolivia
        , FlagBosniaAndHerzegovina
        , FlagBotswana
        , FlagBrazil
        , FlagBritishIndianOceanTerritory
        , FlagBritishVirginIslands
        , FlagBrunei
        , FlagBulgaria
        , FlagBurkinaFaso
        , FlagBurma
        , FlagBurundi
        , FlagCambodia
        , FlagCameroon
        , FlagCanada
        , FlagCapeVerde
        , FlagCaymanIslands
        , FlagCentralAfricanRepublic
        , FlagChad
        , FlagChile
        , FlagChina
        , FlagColombia
        , FlagComoros
        , FlagCongoDemocraticRepublic
        , FlagCongoRepublic
        , FlagCookIslands
        , FlagCostaRica
        , FlagCoteDivoire
        , FlagCroatia
        , FlagCuba
        , FlagCyprus
        , FlagCzechRepublic
        , FlagDenmark
        , FlagDjibouti
        , FlagDominicanRepublic
        , FlagDominica
        , FlagEastTimor
        , FlagEgypt
        , FlagElSalvador
        , FlagEmpty
        , FlagEngland
        , FlagEquador
        , FlagEquatorialGuinea
        , FlagEritrea
        , FlagEstonia
        , FlagEthiopia
        , FlagFalklandIslands
        , FlagFaroeIslands
        , FlagFiji
        , FlagFinland
        , FlagFrance
        , FlagFrenchPolynesia
        , FlagGabon
        , FlagGambia
        , FlagGeorgia
        , FlagGermany
        , FlagGhana
        , FlagGibraltar
        , FlagGreatBritain
        , FlagGreece
        , FlagGreenland
        , FlagGrenada
        , FlagGuam
        , FlagGuatemala
        , FlagGuernsey
        , FlagGuinea
        , FlagGuineaBissau
        , FlagGuyana
        , FlagHaiti
        , FlagHonduras
        , FlagHongKong
        , FlagHungary
        , FlagIceland
        , FlagIndia
        , FlagIndonesia
        , FlagIran
        , FlagIraq
        , FlagIreland
        , FlagIsleOfMan
        , FlagIsrael
        , FlagItaly
        , FlagJamaica
        , FlagJapan
        , FlagJersey
        , FlagJordan
        , FlagKazakhstan
        , FlagKenya
        , FlagKiribati
        , FlagKuwait
        , FlagKyrgyzstan
        , FlagLaos
        , FlagLatvia
        , FlagLebanon
        , FlagLesotho
        , FlagLiberia
        , FlagLibya
        , FlagLiechtenstein
        , FlagLithuania
        , FlagLuxembourg
        , FlagMacau
        , FlagMacedonia
        , FlagMadagascar
        , FlagMalawi
        , FlagMalaysia
        , FlagMaledives
        , FlagMali
        , FlagMalta
        , FlagMarshallIslands
        , FlagMartinique
        , FlagMauretania
        , FlagMauritius
        , FlagMexico
        , FlagMicronesia
        , FlagMoldova
        , FlagMonaco
        , FlagMongolia
        , FlagMontserrat
        , FlagMorocco
        , FlagMozambique
        , FlagNamibia
        , FlagNauru
        , FlagNepal
        , FlagNetherlands
        , FlagNetherlandsAntilles
        , FlagNewZealand
        , FlagNicaragua
        , FlagNigeria
        , FlagNiger
        , FlagNiue
        , FlagNorfolkIsland
        , FlagNorthernMarianaIslands
        , FlagNorthKorea
        , FlagNorway
        , FlagOman
        , FlagPakistan
        , FlagPalau
        , FlagPanama
        , FlagPapuaNewGuinea
        , FlagParaquay
        , FlagPeru
        , FlagPhilippines
        , FlagPitcairnIslands
        , FlagPoland
        , FlagPortugal
        , FlagPuertoRico
        , FlagQatar
        , FlagRomania
        , FlagRussia
        , FlagRwanda
        , FlagSaintHelena
        , FlagSaintKittsAndNevis
        , FlagSaintLucia
        , FlagSaintPierreAndMiquelon
        , FlagSaintVincentAndTheGrenadines
        , FlagSamoa
        , FlagSanMarino
        , FlagSaoTomeAndPrincipe
        , FlagSaudiArabia
        , FlagScotland
        , FlagSenegal
        , FlagSerbiaMontenegro
        , FlagSeychelles
        , FlagSierraLeone
        , FlagSingapore
        , FlagSlovakia
        , FlagSlovenia
        , FlagSolomonIslands
        , FlagSomalia
        , FlagSouthAfrica
        , FlagSouthGeorgia
        , FlagSouthKorea
        , FlagSpain
        , FlagSriLanka
        , FlagSudan
        , FlagSuriname
        , FlagSwaziland
        , FlagSweden
        , FlagSwitzerland
        , FlagSyria
        , FlagTaiwan
        , FlagTajikistan
        , FlagTanzania
        , FlagThailand
        , FlagTibet
        , FlagTogo
        , FlagTonga
        , FlagTrinidadAndTobago
        , FlagTunisia
        , FlagTurkey
        , FlagTurkmenistan
        , FlagTurksAndCaicosIslands
        , FlagTuvalu
        , FlagUganda
        , FlagUkraine
        , FlagUnitedArabEmirates
        , FlagUruquay
        , FlagUsa
        , FlagUzbekistan
        , FlagVanuatu
        , FlagVaticanCity
        , FlagVenezuela
        , FlagVietnam
        , FlagVirginIslands
        , FlagWales
        , FlagWallisAndFutuna
        , FlagYemen
        , FlagZambia
        , FlagZimbabwe
        , FlagEu
        , FlagGeneric
        // The names the culture catalogue (AlnoLix.Tools.DWCoreCultureInfos) calls the flags by.
        , Albania = FlagAlbania
        , Arabic = FlagSaudiArabia
        , ArabicAlgeria = FlagAlgeria
        , ArabicEgypt = FlagEgypt
        , ArabicIraq = FlagIraq
        , ArabicLibya = FlagLibya
        , ArabicSaudiArabia = FlagSaudiArabia
        , ArabicTunisia = FlagTunisia
        , Argentina = FlagArgentina
        , Armenia = FlagArmenia
        , Australia = FlagAustralia
        , Bahrain = FlagBahrain
        , Belgium = FlagBelgium
        , Belize = FlagBelize
        , Bolivia = FlagBolivia
        , Brazil = FlagBrazil
        , Brunei = FlagBrunei
        , Bulgarian = FlagBulgaria
        , Canada = FlagCanada
        , Chile = FlagChile
        , China = FlagChina
        , Colombia = FlagColombia
        , CostaRica = FlagCostaRica
        , Croatian = FlagCroatia
        , Czech = FlagCzechRepublic
        , Danish = FlagDenmark
        , DominicanRepublic = FlagDominicanRepublic
        , Ecuador = FlagGeneric
        , ElSalvador = FlagElSalvador
        , English = FlagEngland
        , Estonia = FlagEstonia
        , FaroeIslands = FlagFaroeIslands
        , Finnish = FlagFinland
        , French = FlagFrance
        , Georgia = FlagGeorgia
        , German = FlagGermany
        , GermanAustria = FlagAustria
        , GermanLiechtenstein = FlagLiechtenstein
        , GermanLuxembourg = FlagLuxembourg
        , GermanSwitzerland = FlagSwitzerland
        , Greek = FlagGreece
        , Guatemala = FlagGuatemala
        , Honduras = FlagHonduras
        , HongKong = FlagHongKong
        , Hungarian = FlagHungary
        , Icelandic = FlagIceland
        , Indonesia = FlagIndonesia
        , Ireland = FlagIreland
        , Israel = FlagIsrael
        , Italian = FlagItaly
        , Jamaica = FlagJamaica
        , Japanese = FlagJapan
        , Jordan = FlagJordan
        , Kazakistan = FlagKazakhstan
        , Kuwait = FlagKuwait
        , Kyrgyzstan = FlagKyrgyzstan
        , Latvia = FlagLatvia
        , Lebanon = FlagLebanon
        , Lithuania = FlagLithuania
        , Macau = FlagMacau
        , Macedonia = FlagMacedonia
        , Malaysia = FlagMalaysia
        , Mexico = FlagMexico
        , Monaco = FlagMonaco
        , Mongolia = FlagMongolia
        , Morocco = FlagMorocco
        , NetherlandsNetherlands = FlagNetherlands
        , NewZealand = FlagNewZealand
        , Nicaragua = FlagNicaragua
        , Norway = FlagNorway
        , Oman = FlagOman
        , Panama = FlagPanama
        , Paraguay = FlagParaquay
        , Peru = FlagPeru
        , Philippines = FlagPhilippines
        , Poland = FlagPoland
        , Portugal = FlagPortugal
        , PuertoRico = FlagPuertoRico
        , Qatar = FlagQatar
        , Romanian = FlagRomania
        , Russian = FlagRussia
        , Serbia = FlagSerbiaMontenegro
        , Singapore = FlagSingapore
        , Slovakia = FlagSlovakia
        , Slovenia = FlagSlovenia
        , SouthAfrica = FlagSouthAfrica
        , SpanishSouth = FlagSpain
        , Sweden = FlagSweden
        , Syria = FlagSyria
        , Taiwan = FlagTaiwan
        , Thailand = FlagThailand
        , TrinidadAndTobago = FlagTrinidadAndTobago
        , Turkey = FlagTurkey
        , Ukraine = FlagUkraine
        , UnitedArabEmirates = FlagUnitedArabEmirates
        , UnitedStates = FlagUsa
        , Uruguay = FlagGeneric
        , Uzbekistan = FlagUzbekistan
        , Venezuela = FlagVenezuela
        , VietNam = FlagVietnam
        , Yemen = FlagYemen
        , Zimbabwe = FlagZimbabwe
    };

}
