/*
 * Keeps references to a current and an older Polyflow post object and turns the current one into a
 * typed post object; a separate handler reports which mesh members apply. Each getter reads its
 * field while holding a read lock on the owning container, while SetPostReference assigns the
 * field directly and does not use its context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Utilities;

namespace Melmedex.Polyflow
{
  [DataEntity(PolyflowInputs.Type, Exposure = ExposureLevel.System)]
  class PolyflowInputs : PFLDataObject
  {
    public const string Type = "PolyflowInputs";

    [Spec(Exposure = ExposureLevel.System)]
    public DataReference _polyflowPost;

    [Spec(Exposure = ExposureLevel.System)]
    public DataReference _oldpolyflowPost;

    internal void SetPostReference(IFullContext context, DataReference postRef)
    {
      _polyflowPost = postRef;
    }

    public DataReference GetPostReference(IQueryContext context)
    {
      using (context.ContainerReadLock(Container.ContainerReference))
      {
        return _polyflowPost;
      }
    }

    public DataReference GetOldPostReference(IQueryContext context)
    {
      using (context.ContainerReadLock(Container.ContainerReference))
      {
        return _oldpolyflowPost;
      }
    }

    /// <summary>
    /// Returns null when no post reference is set; otherwise it loads the post through the
    /// reference's container and casts it, so a loaded object of another type throws
    /// InvalidCastException.
    /// </summary>
    public PolyflowPost GetPostObject(IQueryContext context)
    {
      var postRef = GetPostReference(context);
      if (postRef != null)
      {
        return (PolyflowPost)Utilities.GetPolyflowPostObject(postRef.Container, context);
      }
      return null;
    }

    /// <summary>
    /// Only this constructor sets State to up to date; the named one leaves State alone and does
    /// not store the name.
    /// </summary>
    public PolyflowInputs(DataObjectContainer container) : base(container)
    {
      State = ProjectSchematic.State.UpToDate;
      this._polyflowPost = null;
      this._oldpolyflowPost = null;
    }

    public PolyflowInputs(string name, DataObjectContainer container)
      : base(container)
    {
      this._polyflowPost = null;
      this._oldpolyflowPost = null;
    }
  }

  public class PolyflowMeshMemberApplicabilityHandler
  {
    /// <summary>
    /// Returns the same one-member array whatever type spec, object, data or context is passed.
    /// </summary>
    public static string[] GetApplicableMembers(
      TypeSpec typeSpec,
      object obj,
      Dictionary<string, object> data,
      IQueryContext context)
    {
      return (new List<string>() { "MeshReadingMode" }).ToArray();
    }
  }
}
