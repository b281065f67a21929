using System;

// ReSharper disable once CheckNamespace
namespace Norvivex.Creator.Annotations {
  /// <summary>
  /// Kinds of assertion conditions.
  /// </summary>
  public enum AssertionConditionType {
    IS_TRUE = 0,
    IS_FALSE = 1,
    IS_NULL = 2,
    IS_NOT_NULL = 3,
  }

  /// <summary>
  /// How a collection is accessed.
  /// </summary>
  [Flags]
  public enum CollectionAccessType {
    None = 0,
    Read = 1,
    ModifyExistingContent = 2,
    /// <summary>
    /// UpdatedContent is 6, which includes the ModifyExistingContent bit (2) plus 4.
    /// </summary>
    UpdatedContent = 6,
  }

  /// <summary>
  /// Kinds of implicit use.
  /// </summary>
  [Flags]
  public enum ImplicitUseKindFlags {
    /// <summary>
    /// Default is 7, the union of Access, Assign and InstantiatedWithFixedConstructorSignature; it
    /// excludes the 8 flag.
    /// </summary>
    Default = 7,
    Access = 1,
    Assign = 2,
    InstantiatedWithFixedConstructorSignature = 4,
    InstantiatedNoFixedConstructorSignature = 8,
  }

  /// <summary>
  /// Targets of implicit use.
  /// </summary>
  [Flags]
  public enum ImplicitUseTargetFlags {
    Default = 1,
    Itself = 1,
    Members = 2,
    /// <summary>
    /// WithMembers is 3, the union of Itself (1) and Members (2).
    /// </summary>
    WithMembers = 3,
  }
}
