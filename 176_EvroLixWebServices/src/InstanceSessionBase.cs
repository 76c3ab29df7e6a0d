/*
 * Page base class that keeps per-page form data in the session, keyed by a sequence id held in a
 * hidden field. OnInit adds the field and creates the session dictionary, OnLoad picks up or
 * creates the data on the first request, and OnPreRender moves the data to a fresh id and writes
 * that id into the field. Subclasses supply new data through NewFormData and read it with
 * GetFormData.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

/*
 * The basic idea is to cache the form data in the Session object as a sequence of form data objects.
 * Each page that is posted back has a unique sequence id in a hidden field. When a page is loaded, the
 * sequence id is read from the hidden field, and the form data from the matching element in the sequence
 * is used. Then, when the page is rendered, the form data is assigned a new unique sequence id, which is
 * given to a new page.
 * */
public abstract class InstanceSessionBase : System.Web.UI.Page
{
    private string sequenceID;
    public string SequenceID
    {
        get { return sequenceID; }
    }
    private string NewSequenceID()
    {
        return Guid.NewGuid().ToString();
    }
    private object GetFormData(string sid)
    {
        // Assumes OnInit has already created the dictionary; before that, the cast gives null and
        // ContainsKey would throw.
        Dictionary<string, object> formData = (Dictionary<string, object>)Session["FormDataObjects"];
        if (formData.ContainsKey(sid))
            return formData[sid];
        else
            return null;
    }
    /// <summary>
    /// Throws rather than returning null, so callers always get data or an exception.
    /// </summary>
    protected object GetFormData()
    {
        object fd = GetFormData(sequenceID);
        if (fd == null)
            throw new Exception("Form data was not found in the session.  This could have been caused by opening a duplicate window using \"Ctrl-N\".  " +
            "Close this window and the duplicate window should be OK.");
        return fd;
    }
    private void LinkFormData(string sid, object formData)
    {
        Dictionary<string, object> fdo = (Dictionary<string, object>)Session["FormDataObjects"];
        // Refuses to store the same object under two ids, which is why callers unlink the old id
        // before linking a new one.
        foreach (object fd in fdo.Values)
        {
            if (formData.Equals(fd))
                throw new Exception("Tried to load multiple instances of the same form data.");
        }

        // The indexer adds the id or replaces it; it never throws for an existing key.
        fdo[sid] = formData;
    }
    private void UnlinkFormData(string sid)
    {
        Dictionary<string, object> fdo = (Dictionary<string, object>)Session["FormDataObjects"];
        if (fdo.ContainsKey(sid))
            fdo.Remove(sid);
    }
    protected abstract object NewFormData();

    protected override void OnInit(EventArgs e)
    {
        HiddenField hdSequenceID = new HiddenField();
        hdSequenceID.ID = "hdSequenceID";
        hdSequenceID.Value = "";
        // Form must exist, so a derived page needs a server-side form; the field starts empty and
        // is filled on postback from the posted value.
        Form.Controls.Add(hdSequenceID);
        if (Session["FormDataObjects"] == null)
            Session["FormDataObjects"] = new Dictionary<string, object>();
        base.OnInit(e);
    }
    /// <summary>
    /// Sealed so that derived pages cannot change the order in which data is found and linked.
    /// </summary>
    protected sealed override void OnLoad(EventArgs e)
    {
        sequenceID = ((HiddenField)Form.FindControl("hdSequenceID")).Value;
        if (!(this.Page.IsPostBack))
        {
            // new form entered into navigation, create a new sequence for it
            object fd = null;
            // A SequenceID request parameter hands another page's data over to this one; the old
            // id is unlinked first so that LinkFormData does not reject the object as a duplicate.
            if (this.Page.Request.Params["SequenceID"] != null)
            {
                string reqsid = this.Page.Request.Params["SequenceID"];
                fd = GetFormData(reqsid);
                UnlinkFormData(reqsid);
            }
            else
                fd = NewFormData();
            // Even handed-over data gets a new id, so the id passed in the request cannot be used
            // again.
            sequenceID = NewSequenceID();
            LinkFormData(sequenceID, fd);
        }
        base.OnLoad(e);
    }
    /// <summary>
    /// On each render the data moves to a new id, so a page posted back with an older id fails in
    /// GetFormData.
    /// </summary>
    protected sealed override void OnPreRender(EventArgs e)
    {
        object fd = GetFormData(sequenceID);
        UnlinkFormData(sequenceID);
        sequenceID = NewSequenceID();
        LinkFormData(sequenceID, fd);
        ((HiddenField)this.FindControl("hdSequenceID")).Value = sequenceID;
        base.OnPreRender(e);
    }
}
