/*
 * Holds one line of a status tree: a display name, a display value, a validity flag and a value
 * type, plus child nodes and an optional parent. Other classes build these nodes to report checks,
 * and ToString renders a node as "[label]name=value" with a localized label. Adding to Children
 * does not set the child's Parent; that link comes only from a constructor argument or the setter.
 */
using System;
using System.Collections;

namespace EvroLix.WebConfiguration {
  public class WSPropertyInfo {
    private const string Const_PropertyTemplate = "[{0}]{1}={2}";

    private bool m_blnIsValid;
    private string m_strDisplayName;
    private string m_strDisplayValue;
    private WSPropertyInfo m_refParent;
    /// <summary>
    /// This initializer matches the type set by the bool constructors. Only the valueType
    /// constructors and the heading constructor choose another type.
    /// </summary>
    private WSPropertyInfoValueType m_enmValueType = WSPropertyInfoValueType.TrueFalseValue;

    private ArrayList m_alstChildren = new ArrayList();

    public WSPropertyInfo(string displayName, string displayValue, bool isValid) {
      m_enmValueType = WSPropertyInfoValueType.TrueFalseValue;
      m_blnIsValid = isValid;
      m_strDisplayName = displayName;
      m_strDisplayValue = displayValue;
    }

    public WSPropertyInfo(string displayName, string displayValue, bool isValid, WSPropertyInfo parent) {
      m_enmValueType = WSPropertyInfoValueType.TrueFalseValue;
      m_blnIsValid = isValid;
      m_strDisplayName = displayName;
      m_strDisplayValue = displayValue;
      m_refParent = parent;
    }

    /// <summary>
    /// Typed nodes are always valid. Their label comes from the type, except for TrueFalseValue,
    /// which still shows the validity label.
    /// </summary>
    public WSPropertyInfo(string displayName, string displayValue, WSPropertyInfoValueType valueType, WSPropertyInfo parent) {
      m_enmValueType = valueType;
      m_blnIsValid = true;
      m_strDisplayName = displayName;
      m_strDisplayValue = displayValue;
      m_refParent = parent;
    }

    public WSPropertyInfo(string displayName, string displayValue, WSPropertyInfoValueType valueType) : this(displayName, displayValue, valueType, null) {
    }

    /// <summary>
    /// Heading node with the NoValue type and an empty value, so ToString prints only the name.
    /// </summary>
    public WSPropertyInfo(string displayName, WSPropertyInfo parent) {
      m_enmValueType = WSPropertyInfoValueType.NoValue;
      m_blnIsValid = true;
      m_strDisplayName = displayName;
      m_strDisplayValue = "";
      m_refParent = parent;
    }

    public WSPropertyInfoValueType ValueType {
      get {
        return m_enmValueType;
      }
    }

    public bool IsValid {
      get {
        return m_blnIsValid;
      }
    }

    public string DisplayName {
      get {
        return m_strDisplayName;
      }
    }

    public string DisplayValue {
      get {
        return m_strDisplayValue;
      }
    }

    public ArrayList Children {
      get {
        return m_alstChildren;
      }
    }

    public WSPropertyInfo Parent {
      get {
        return m_refParent;
      }
      set {
        m_refParent = value;
      }
    }

    /// <summary>
    /// Example: a valid TrueFalseValue node named "N" with value "V" renders as "[" + the
    /// Const_True text + "]N=V". Info and Warning nodes use their own labels whatever IsValid
    /// holds.
    /// </summary>
    public override string ToString() {
      if (m_enmValueType != WSPropertyInfoValueType.NoValue) {
        string strValid = "";
        if (m_enmValueType == WSPropertyInfoValueType.Info) {
          strValid = Strings.Singleton.GetStringByID("Const_Info");
        } else if (m_enmValueType == WSPropertyInfoValueType.Warning) {
          strValid = Strings.Singleton.GetStringByID("Const_Warning");
        } else {
          strValid = m_blnIsValid ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False");
        }
        return string.Format(Const_PropertyTemplate, strValid, m_strDisplayName, this.DisplayValue);
      } else {
        return DisplayName;
      }
    }
  }
}
