namespace ZalneZa.Common.UserInterface {
    /// <summary>Specifies common image identificators used by applications.</summary>
    /// <remarks>Predefined images are used with UserInterfaceServices.CommonImageList.</remarks>
    public enum CommonImages {
        /// <summary>Icon with a question mark warning inside of a white circle.</summary>
        QuestionWarning = 0,
        /// <summary>Icon with a question mark inside of a white circle.</summary>
        Question = 1,
        /// <summary>Icon with a exclamation mark inside of a white information resource.</summary>
        ExclamationInfo = 2,
        /// <summary>Icon with a exclamation mark inside of a yellow warning resource.</summary>
        Exclamation = 3,
        /// <summary>Icon with a cross inside of a red stop sign.</summary>
        Error = 4,
        /// <summary>Icon with Dorveren logo.</summary>
        Dorveren = 5,
        /// <summary>Icon with a black double down arrow.</summary>
        DropDownArrow = 6,
        /// <summary>Check box icon for off state.</summary>
        CheckOff = 7,
        /// <summary>Check box icon for on state.</summary>
        CheckOn = 8,
        /// <summary>Check box icon for semi state.</summary>
        CheckSemi = 9,
        /// <summary>Minus icon from a Windows XP.</summary>
        Minus = 10,
        /// <summary>Minus icon of standard form.</summary>
        MinusStandard = 11,
        /// <summary>Plus icon from a Windows XP.</summary>
        Plus = 12,
        /// <summary>Plus icon of standard form.</summary>
        PlusStandard = 13,
        /// <summary>Size lock icon.</summary>
        SizeLock = 14,
        /// <summary>Sort down icon from a Windows XP.</summary>
        SortDown = 15,
        /// <summary>Sort down icon of standard form.</summary>
        SortDownStandard = 16,
        /// <summary>Sort lock icon.</summary>
        SortLock = 17,
        /// <summary>Sort up icon from a Windows XP.</summary>
        SortUp = 18,
        /// <summary>Sort up icon of standard form.</summary>
        SortUpStandard = 19,

        /// <summary>Application error icon from .Net ErrorProvider.</summary>
        ErrorProvider = 20,
    }
}
