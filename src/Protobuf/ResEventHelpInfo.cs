/*
 * Three response messages convert between in-memory fields and the protobuf wire format, each
 * keeping its values in private backing members. Reading goes through MergeFrom(CodedInputStream),
 * which loops over tags until the stream reports the end, assigns the fields it knows, and keeps
 * anything else in _unknownFields. Writing goes through WriteTo, and CalculateSize must count
 * exactly the bytes WriteTo emits. Zero scalars and null sub-messages are skipped on write, so
 * they read back as defaults. The copy constructor, Equals, GetHashCode and both MergeFrom
 * overloads all cover the same field set, so adding a field means changing each of them.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

#region Designer generated code
namespace Protobuf {
  #region Messages
  // 活动帮助页信息
  public sealed class ResEventHelpInfo : pb::IMessage<ResEventHelpInfo> {
    /// <summary>
    /// One shared parser per type; its factory lambda builds an empty instance that the runtime
    /// then fills through MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<ResEventHelpInfo> _parser = new pb::MessageParser<ResEventHelpInfo>(() => new ResEventHelpInfo());
    /// <summary>
    /// Holds fields whose tags this type does not recognise and stays null until one arrives;
    /// WriteTo emits them after the known fields, so they survive a read-then-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ResEventHelpInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Looks this message up by its position, 17, in the message list of ResponseReflection's
      // file descriptor, so the index must match where this type sits in that list.
      get { return global::Protobuf.ResponseReflection.Descriptor.MessageTypes[17]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ResEventHelpInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ResEventHelpInfo(ResEventHelpInfo other) : this() {
      currentCount_ = other.currentCount_;
      // Unknown fields go through UnknownFieldSet.Clone rather than taking other's reference
      // directly.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ResEventHelpInfo Clone() {
      // Delegates to the copy constructor, so Clone and copying stay in step automatically.
      return new ResEventHelpInfo(this);
    }

    /// <summary>Field number for the "current_count" field.</summary>
    public const int CurrentCountFieldNumber = 1;
    private int currentCount_;
    /// <summary>
    /// 最近八小时，已领取的三种宝箱之和，只计算“领取就摇奖”的宝箱
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CurrentCount {
      get { return currentCount_; }
      set {
        currentCount_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // An argument of any other type becomes null through "as", and the typed overload then
      // returns false.
      return Equals(other as ResEventHelpInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ResEventHelpInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (CurrentCount != other.CurrentCount) return false;
      // Static object.Equals treats two null unknown-field sets as equal, so two messages that
      // each have none still match.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // A zero count leaves the hash untouched, in line with WriteTo treating zero as absent; XOR
      // then combines each present part.
      if (CurrentCount != 0) hash ^= CurrentCount.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Zero is the proto3 default and is not written, so a reader sees the field as absent and
      // gets zero back anyway.
      if (CurrentCount != 0) {
        // Tag 8 is field number 1 shifted left three bits with wire type 0 (varint): 1 << 3 | 0 =
        // 8.
        output.WriteRawTag(8);
        output.WriteInt32(CurrentCount);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (CurrentCount != 0) {
        // One byte for tag 8 plus the varint length: a count of 5 gives 1 + 1 = 2 bytes and 300
        // gives 1 + 2 = 3. A negative value is sign-extended to ten bytes, giving 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentCount);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ResEventHelpInfo other) {
      // A null source is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Only nonzero values overwrite, so merging cannot reset a count to zero; merging 0 into 7
      // keeps 7.
      if (other.CurrentCount != 0) {
        CurrentCount = other.CurrentCount;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; for a nested message read
      // through ReadMessage, the end of its length-limited section does the same.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags, including field 1 sent with a wire type other than varint, are
            // kept rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // If field 1 appears more than once in the input, each read overwrites the last, so
            // the final value wins.
            CurrentCount = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  // 活动帮助页领取 429
  public sealed class ResEventHelpCollectResult : pb::IMessage<ResEventHelpCollectResult> {
    private static readonly pb::MessageParser<ResEventHelpCollectResult> _parser = new pb::MessageParser<ResEventHelpCollectResult>(() => new ResEventHelpCollectResult());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ResEventHelpCollectResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protobuf.ResponseReflection.Descriptor.MessageTypes[18]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ResEventHelpCollectResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ResEventHelpCollectResult(ResEventHelpCollectResult other) : this() {
      currentCount_ = other.currentCount_;
      // The sub-message is copied through its own Clone rather than by taking other's reference; a
      // null stays null.
      currency_ = other.currency_ != null ? other.currency_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ResEventHelpCollectResult Clone() {
      return new ResEventHelpCollectResult(this);
    }

    /// <summary>Field number for the "current_count" field.</summary>
    public const int CurrentCountFieldNumber = 1;
    private int currentCount_;
    /// <summary>
    /// 最近八小时，已领取的三种宝箱之和，只计算“领取就摇奖”的宝箱
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CurrentCount {
      get { return currentCount_; }
      set {
        currentCount_ = value;
      }
    }

    /// <summary>Field number for the "currency" field.</summary>
    public const int CurrencyFieldNumber = 2;
    private global::Protobuf.Currency currency_;
    /// <summary>
    /// 活动帮助页提示积分(20180620)
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Protobuf.Currency Currency {
      get { return currency_; }
      set {
        currency_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as ResEventHelpCollectResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ResEventHelpCollectResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (CurrentCount != other.CurrentCount) return false;
      // object.Equals handles a null Currency on either side and otherwise defers to Currency's
      // own Equals.
      if (!object.Equals(Currency, other.Currency)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      if (CurrentCount != 0) hash ^= CurrentCount.GetHashCode();
      // The null check reads the backing field while the hash uses the property; both return the
      // same reference.
      if (currency_ != null) hash ^= Currency.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (CurrentCount != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(CurrentCount);
      }
      if (currency_ != null) {
        // Tag 18 is field 2 with wire type 2 (length-delimited): 2 << 3 | 2 = 18. WriteMessage
        // puts the nested message's length before its bytes.
        output.WriteRawTag(18);
        output.WriteMessage(Currency);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (CurrentCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentCount);
      }
      if (currency_ != null) {
        // One tag byte plus ComputeMessageSize, which counts the nested message and its length
        // prefix; this must agree with what WriteMessage writes above.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Currency);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ResEventHelpCollectResult other) {
      if (other == null) {
        return;
      }
      if (other.CurrentCount != 0) {
        CurrentCount = other.CurrentCount;
      }
      // A present Currency in other is merged field by field into this one, creating an empty
      // target first, instead of replacing the reference. A null in other leaves this Currency
      // unchanged.
      if (other.currency_ != null) {
        if (currency_ == null) {
          currency_ = new global::Protobuf.Currency();
        }
        Currency.MergeFrom(other.Currency);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            CurrentCount = input.ReadInt32();
            break;
          }
          case 18: {
            // ReadMessage fills the existing instance, so a second field-2 occurrence in the
            // stream merges into the first rather than replacing it.
            if (currency_ == null) {
              currency_ = new global::Protobuf.Currency();
            }
            input.ReadMessage(currency_);
            break;
          }
        }
      }
    }

  }

  // 435
  public sealed class ResGameCalc : pb::IMessage<ResGameCalc> {
    private static readonly pb::MessageParser<ResGameCalc> _parser = new pb::MessageParser<ResGameCalc>(() => new ResGameCalc());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ResGameCalc> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Position 19 in the same descriptor list; as above, the index must match this type's place
      // there.
      get { return global::Protobuf.ResponseReflection.Descriptor.MessageTypes[19]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ResGameCalc() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ResGameCalc(ResGameCalc other) : this() {
      gameType_ = other.gameType_;
      calcType_ = other.calcType_;
      luckyspinId_ = other.luckyspinId_;
      // Both sub-messages are copied through their own Clone; either one may be null and stays
      // null in the copy.
      currency_ = other.currency_ != null ? other.currency_.Clone() : null;
      game_ = other.game_ != null ? other.game_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ResGameCalc Clone() {
      return new ResGameCalc(this);
    }

    /// <summary>Field number for the "game_type" field.</summary>
    public const int GameTypeFieldNumber = 1;
    private int gameType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int GameType {
      get { return gameType_; }
      set {
        gameType_ = value;
      }
    }

    /// <summary>Field number for the "calc_type" field.</summary>
    public const int CalcTypeFieldNumber = 2;
    private int calcType_;
    /// <summary>
    /// PBConsts.CALC_NORMAL = 0 普通摇奖
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalcType {
      get { return calcType_; }
      set {
        calcType_ = value;
      }
    }

    /// <summary>Field number for the "luckyspin_id" field.</summary>
    public const int LuckyspinIdFieldNumber = 3;
    private int luckyspinId_;
    /// <summary>
    /// 火车小游戏掉落的luckyspin 435新字段
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int LuckyspinId {
      get { return luckyspinId_; }
      set {
        luckyspinId_ = value;
      }
    }

    /// <summary>Field number for the "currency" field.</summary>
    public const int CurrencyFieldNumber = 4;
    private global::Protobuf.Currency currency_;
    /// <summary>
    /// 金额
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Protobuf.Currency Currency {
      get { return currency_; }
      set {
        currency_ = value;
      }
    }

    /// <summary>Field number for the "game" field.</summary>
    public const int GameFieldNumber = 5;
    private global::Protobuf.Game game_;
    /// <summary>
    /// 推币机数据
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Protobuf.Game Game {
      get { return game_; }
      set {
        game_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as ResGameCalc);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ResGameCalc other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared in field-number order, and the first mismatch returns false before the
      // unknown fields are checked.
      if (GameType != other.GameType) return false;
      if (CalcType != other.CalcType) return false;
      if (LuckyspinId != other.LuckyspinId) return false;
      if (!object.Equals(Currency, other.Currency)) return false;
      if (!object.Equals(Game, other.Game)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      if (GameType != 0) hash ^= GameType.GetHashCode();
      if (CalcType != 0) hash ^= CalcType.GetHashCode();
      if (LuckyspinId != 0) hash ^= LuckyspinId.GetHashCode();
      if (currency_ != null) hash ^= Currency.GetHashCode();
      if (game_ != null) hash ^= Game.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields go out in ascending field-number order using the same tag formula: field 2 varint
      // is 16, field 3 varint is 24, field 4 length-delimited is 34 (4 << 3 | 2) and field 5 is 42
      // (5 << 3 | 2).
      if (GameType != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(GameType);
      }
      if (CalcType != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(CalcType);
      }
      if (LuckyspinId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(LuckyspinId);
      }
      if (currency_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Currency);
      }
      if (game_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Game);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (GameType != 0) {
        // Each field costs one tag byte because every field number here is below 16, so its tag
        // fits in a single varint byte.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GameType);
      }
      if (CalcType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CalcType);
      }
      if (LuckyspinId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LuckyspinId);
      }
      if (currency_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Currency);
      }
      if (game_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Game);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ResGameCalc other) {
      if (other == null) {
        return;
      }
      // Scalars overwrite only when other's value is nonzero; the sub-messages below merge
      // recursively instead.
      if (other.GameType != 0) {
        GameType = other.GameType;
      }
      if (other.CalcType != 0) {
        CalcType = other.CalcType;
      }
      if (other.LuckyspinId != 0) {
        LuckyspinId = other.LuckyspinId;
      }
      if (other.currency_ != null) {
        if (currency_ == null) {
          currency_ = new global::Protobuf.Currency();
        }
        Currency.MergeFrom(other.Currency);
      }
      // Game follows the same rule as Currency: it is created empty if missing, then merged rather
      // than replaced.
      if (other.game_ != null) {
        if (game_ == null) {
          game_ = new global::Protobuf.Game();
        }
        Game.MergeFrom(other.Game);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The same loop as the other types; fields may arrive in any order, and each case handles
      // its own tag independently.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            GameType = input.ReadInt32();
            break;
          }
          case 16: {
            CalcType = input.ReadInt32();
            break;
          }
          case 24: {
            LuckyspinId = input.ReadInt32();
            break;
          }
          case 34: {
            if (currency_ == null) {
              currency_ = new global::Protobuf.Currency();
            }
            input.ReadMessage(currency_);
            break;
          }
          // Field 5 arrives as tag 42. Like Currency, an existing Game instance is filled in
          // place, so repeated occurrences merge.
          case 42: {
            if (game_ == null) {
              game_ = new global::Protobuf.Game();
            }
            input.ReadMessage(game_);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
