/*
 * Defines two Google.Protobuf messages: ReqDigInfo carries a task number, and ReqDigStart carries
 * a task number and a dig type. To serialize one, CalculateSize sizes the output and WriteTo emits
 * the fields. To parse one, the static Parser builds an empty instance and feeds the stream to
 * MergeFrom(CodedInputStream). Both follow proto3 scalar rules: a zero field is never written,
 * hashed or merged from another message. Tags this code does not recognize are kept in
 * _unknownFields, so they survive a parse-and-write round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protobuf {
#region Messages
/// <summary>
///下发挖宝信息
/// </summary>
public sealed class ReqDigInfo : pb::IMessage<ReqDigInfo> {
  /// <summary>
  /// Shared parser; its factory makes a fresh empty message for every parse, so parsed instances
  /// never share state.
  /// </summary>
  private static readonly pb::MessageParser<ReqDigInfo> _parser = new pb::MessageParser<ReqDigInfo>(() => new ReqDigInfo());
  /// <summary>
  /// Holds fields read with unrecognized tags. It stays null until the first such field arrives and
  /// is written after the known fields.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<ReqDigInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index into the file descriptor's message types, which are listed in schema declaration
    // order.
    get { return RequestReflection.Descriptor.MessageTypes[1]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ReqDigInfo() {
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ReqDigInfo(ReqDigInfo other) : this() {
    // Copy constructor behind Clone. The int copies by value and the unknown-field set is cloned,
    // so changing the copy leaves the source untouched.
    taskNo_ = other.taskNo_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ReqDigInfo Clone() {
    return new ReqDigInfo(this);
  }

  /// <summary>Field number for the "taskNo" field.</summary>
  public const int TaskNoFieldNumber = 1;
  /// <summary>
  /// Proto3 scalar: zero is the default and counts as unset, so an explicit 0 cannot be told apart
  /// from an absent field.
  /// </summary>
  private int taskNo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int TaskNo {
    get { return taskNo_; }
    set {
      taskNo_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as ReqDigInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(ReqDigInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Known fields are compared first, then unknown fields, so equal task numbers with different
    // unrecognized data are still unequal.
    if (TaskNo != other.TaskNo) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Zero is skipped, so a default message hashes to 1, which fits Equals treating absent and
    // zero alike.
    if (TaskNo != 0) hash ^= TaskNo.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Tag 8 is field number 1 shifted left three bits with wire type 0 (varint): (1 << 3) | 0 = 8.
    if (TaskNo != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(TaskNo);
    }
    // Unknown fields are written last, so re-serializing a parsed message keeps data that this
    // type cannot read.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must agree byte for byte with WriteTo: one tag byte plus the varint length. For example,
    // TaskNo 300 needs 2 bytes, so the size is 3, and a negative value takes 10 bytes.
    int size = 0;
    if (TaskNo != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(TaskNo);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(ReqDigInfo other) {
    if (other == null) {
      return;
    }
    // Only a non-zero value overwrites, so merging can never reset this field back to 0.
    if (other.TaskNo != 0) {
      TaskNo = other.TaskNo;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at end of input, which ends the loop. A repeated field simply overwrites,
    // so the last value read wins.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          TaskNo = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
///请求挖宝任务开始挖宝
/// </summary>
public sealed class ReqDigStart : pb::IMessage<ReqDigStart> {
  private static readonly pb::MessageParser<ReqDigStart> _parser = new pb::MessageParser<ReqDigStart>(() => new ReqDigStart());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<ReqDigStart> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Same descriptor list as ReqDigInfo, one position later.
    get { return RequestReflection.Descriptor.MessageTypes[2]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ReqDigStart() {
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ReqDigStart(ReqDigStart other) : this() {
    taskNo_ = other.taskNo_;
    digType_ = other.digType_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ReqDigStart Clone() {
    return new ReqDigStart(this);
  }

  /// <summary>Field number for the "taskNo" field.</summary>
  public const int TaskNoFieldNumber = 1;
  private int taskNo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int TaskNo {
    get { return taskNo_; }
    set {
      taskNo_ = value;
    }
  }

  /// <summary>Field number for the "digType" field.</summary>
  public const int DigTypeFieldNumber = 2;
  private int digType_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int DigType {
    get { return digType_; }
    set {
      digType_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as ReqDigStart);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(ReqDigStart other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Equality requires both scalars and the unknown-field set to match.
    if (TaskNo != other.TaskNo) return false;
    if (DigType != other.DigType) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // XOR of each non-zero field's hash, where an int hashes to itself. With TaskNo 3 and DigType
    // 3 the terms cancel to 1, the same as an empty message; a hash collision does not affect
    // Equals.
    int hash = 1;
    if (TaskNo != 0) hash ^= TaskNo.GetHashCode();
    if (DigType != 0) hash ^= DigType.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Fields go out in field-number order: tag 8 for TaskNo, then tag 16 = (2 << 3) | 0 for
    // DigType.
    if (TaskNo != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(TaskNo);
    }
    if (DigType != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(DigType);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Each present field costs one tag byte plus its varint, so TaskNo 5 and DigType 1 give 2 + 2
    // = 4 bytes.
    int size = 0;
    if (TaskNo != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(TaskNo);
    }
    if (DigType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(DigType);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(ReqDigStart other) {
    if (other == null) {
      return;
    }
    // Each field is taken from other only when non-zero, so merging a message with DigType 0 keeps
    // the current DigType.
    if (other.TaskNo != 0) {
      TaskNo = other.TaskNo;
    }
    if (other.DigType != 0) {
      DigType = other.DigType;
    }
    // Unknown fields from both messages are combined rather than replaced.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Fields may arrive in any order. Cases 8 and 16 overwrite the matching property, and anything
    // else goes to _unknownFields.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          TaskNo = input.ReadInt32();
          break;
        }
        case 16: {
          DigType = input.ReadInt32();
          break;
        }
      }
    }
  }

}

#endregion
}

#endregion Designer generated code
