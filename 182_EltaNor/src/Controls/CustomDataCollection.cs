/*
 * Keeps CustomData items in an ArrayList and raises Added after the three-argument Add when
 * FireEvent is true and a handler is attached. The overload taking a CustomData stores the given
 * object without raising the event, and Clear raises nothing. Datas exposes and can replace the
 * underlying list, so Count and the indexer follow whatever list is currently set.
 */
using System;
using System.Collections;
using EltaNor.ObjectModel;

namespace EltaNor.Controls
{

  public class CustomDataCollection : ICustomDataCollection
  {
    public event DataAdded Added;
    private bool _fireEvent = true;
    private ArrayList datas;

    public CustomDataCollection()
    {
      datas = new ArrayList();
    }

    #region ICustomDataCollection Members

    public bool FireEvent
    {
      get
      {
        return _fireEvent;
      }
      set
      {
        _fireEvent = value;
      }
    }

    public ArrayList Datas
    {
      get
      {
        return datas;
      }
      set
      {
        datas = value;
      }
    }

    public int Count
    {
      get
      {
        return datas.Count;
      }
    }

    public ICustomData this[int index]
    {
      get
      {
        // The cast throws if the list holds an object that is not a CustomData.
        return (CustomData)datas[index];
      }
    }

    public void Add(string iD, string text, CustomDataType type)
    {
      CustomData data = new CustomData();
      data.ID = iD;
      data.Text = text;
      data.Type = type;
      datas.Add(data);

      // The item is stored whether or not the event fires; FireEvent only controls notification.
      if (_fireEvent && Added != null)
      {
        Added(this, new EventArgs());
      }
    }

    public void Add(CustomData data)
    {
      datas.Add(data);
    }

    public void Clear()
    {
      datas.Clear();
    }

    #endregion // ICustomDataCollection Members

  } // end class CustomDataCollection

} // end namespace
