/*
 * Keeps one TCP connection to a server and turns its traffic into queues of decoded replies keyed
 * by message id. The static API works on a single shared instance that Connect replaces.
 * InitSimpleEncrypt must run after connecting: until simpleEncrypt exists, SendMsg refuses to send
 * and OnRecv treats incoming bytes as the key handshake. Outgoing messages are
 * protobuf-serialized, gzipped above 1024 bytes, encoded and framed. Incoming bytes land in
 * readingBuffer through BeginRead; cmdResponse, polled from a thread or the main loop, moves them
 * into netReceBuf, splits frames and queues payload streams in responseDataDic, which coroutines
 * and callbacks drain under the readingBuffer lock.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using ICSharpCode.SharpZipLib.GZip;
using ProtoBuf;
using ProtobuffBase;
using System.Text;
using UnityEngine;

public class TcpConnector
{
  public static string IP = "192.168.1.247";
  public static int Port = 1111;
  /// <summary>
  /// Most static members dereference this without a null check, so they need Connect to have run
  /// first.
  /// </summary>
  private static TcpConnector instance;
  private TcpClient client;
  /// <summary>
  /// Ids sent by SendMsg that still await a reply, one entry per send; CmdResponse&lt;T&gt; only
  /// waits for ids found here and removes one entry per reply.
  /// </summary>
  private List<int> curMsgIDList = new List<int>();
  /// <summary>
  /// Time of the last connect or send, in realtimeSinceStartup seconds, which CheckConnect compares
  /// against a 6 second window.
  /// </summary>
  private float lastSyncSec;
  private Action conCallback;
  private SimpleEncrypt simpleEncrypt;
  private NetworkStream netStream;
  /// <summary>
  /// Accumulates raw received bytes until whole frames can be cut from its head.
  /// </summary>
  private CBuffer netReceBuf;
  /// <summary>
  /// Target of every BeginRead and also the lock object that guards readLen, netReceBuf and
  /// responseDataDic across the reader thread and coroutines.
  /// </summary>
  private byte[] readingBuffer = new byte[8192];
  /// <summary>
  /// Decoded payloads per message id in arrival order; consumers remove entries after delivering
  /// them.
  /// </summary>
  private Dictionary<ushort, List<MemoryStream>> responseDataDic = new Dictionary<ushort, List<MemoryStream>>();
  private Dictionary<int, Action<MemoryStream>> CmdResponseAsyncBroadcastDict = new Dictionary<int, Action<MemoryStream>>();
  private List<Action> BroadcastCallbackList = new List<Action>();
  /// <summary>
  /// Byte count of the last completed read, set by readCallBack and reset to 0 by cmdResponse once
  /// appended.
  /// </summary>
  private int readLen;
  private bool clientIsClose;
  /// <summary>
  /// Prevents a second BeginRead while one is outstanding.
  /// </summary>
  private bool isReading;
  private Action m_ConnectSucCallback;
  private Action m_ConnectFailedCallback;

  public static float LastSyncSec
  {
    get
    { return instance.lastSyncSec; }
    set
    { instance.lastSyncSec = value; }
  }

  private static T Deserilize<T>(byte[] bs)
  {
    return Serializer.Deserialize<T>((Stream) new MemoryStream(bs));
  }

  /// <summary>
  /// Drops the old socket and all buffered state under the lock, so the reader never sees
  /// half-reset fields; readingBuffer is replaced with a new 8192-byte array.
  /// </summary>
  private void resetClassMember()
  {
    lock (readingBuffer)
    {
      if (client != null)
      {
        client.Close();
        client = null;
      }
      conCallback = null;
      simpleEncrypt = (SimpleEncrypt)null;
      curMsgIDList.Clear();
      netStream = (NetworkStream)null;
      netReceBuf = new CBuffer();
      responseDataDic.Clear();
      readLen = 0;
      clientIsClose = false;
      isReading = false;
      readingBuffer = new byte[8192];
    }
  }

  /// <summary>
  /// True only when the socket reports connected and under 6 seconds have passed since the last
  /// connect or send, e.g. a send at 100.0 s keeps it true until 106.0 s.
  /// </summary>
  public static bool CheckConnect()
  {
    if (instance != null && instance.client != null)
      return instance.client.Connected && Time.realtimeSinceStartup - LastSyncSec <= 6f;
    return false;
  }

  /// <summary>
  /// Clearing simpleEncrypt first makes OnRecv treat the next received bytes as the key reply and
  /// makes CmdResSimpleEncrypt wait again; the request is a fixed 5-byte frame sent without
  /// encryption.
  /// </summary>
  public static void InitSimpleEncrypt()
  {
    instance.simpleEncrypt = (SimpleEncrypt) null;
    instance.send(new byte[5] {(byte) 0, (byte) 0, (byte) 0, (byte) 1, (byte) 1});
    Debug.Log((object) "send requre SimpleEncrypt");
  }

  /// <summary>
  /// Coroutine that yields each frame until OnRecv has built simpleEncrypt, then runs the callback
  /// once.
  /// </summary>
  public static IEnumerator CmdResSimpleEncrypt(Action callback)
  {
    while (instance.simpleEncrypt == null)
      yield return (object) null;
    callback();
  }

  /// <summary>
  /// Reads a 4-byte big-endian length that counts the id, flag and payload, then a 2-byte
  /// big-endian id, then a flag byte and the payload. The byte arrays are reversed because
  /// BitConverter reads in machine order, little-endian on common hardware.
  /// </summary>
  private static MemoryStream decodeMsg(byte[] buf, out int len, out ushort msgid)
  {
    CArchiveIn cachive = new CArchiveIn(buf);
    byte[] bigString1 = cachive.GetBigString(4);
    System.Array.Reverse((System.Array) bigString1);
    len = BitConverter.ToInt32(bigString1, 0);
    // A length below 2, or longer than the bytes buffered, means the frame is invalid or
    // incomplete; len becomes -4 so OnRecv returns 0 and nothing is removed from the buffer.
    if (len < 2 || len > buf.Length - 4)
    {
      len = -4;
      msgid = (ushort) 0;
      return (MemoryStream) null;
    }
    byte[] bigString2 = cachive.GetBigString(2);
    System.Array.Reverse((System.Array) bigString2);
    msgid = BitConverter.ToUInt16(bigString2, 0);
    MemoryStream memoryStream = new MemoryStream();
    // Lengths of 2 or 3 yield an empty stream; otherwise the payload is len - 3 bytes, e.g. len 13
    // gives 10 payload bytes.
    if (len > 3)
    {
      byte int8 = (byte) cachive.GetInt8();
      byte[] source = cachive.GetBigString(len - 2 - 1);
      // Flag bit 1 marks an encrypted payload and bit 2 a gzipped one; decoding reverses
      // encodeMsg, decrypting first and then decompressing.
      if (((int) int8 & 1) > 0)
        source = instance.simpleEncrypt.decode(source);
      else
        Debug.LogError((object) "not encrypt");
      // Decompresses in 2048-byte chunks and copies exactly the written length, since GetBuffer
      // can return a larger backing array.
      if (((int) int8 & 2) > 0)
      {
        GZipInputStream gzipInputStream = new GZipInputStream((Stream) new MemoryStream(source));
        byte[] buffer = new byte[2048];
        int num1 = 0;
        MemoryStream memoryStream1 = new MemoryStream();
        int length = 0;
        while ((num1 = ((Stream) gzipInputStream).Read(buffer, 0, buffer.Length)) != 0)
        {
          memoryStream1.Write(buffer, 0, num1);
          length += num1;
        }
        byte[] numArray = new byte[length];
        for (int index = 0; index < length; ++index)
          numArray[index] = memoryStream1.GetBuffer()[index];
        source = numArray;
        gzipInputStream.Close();
      }
      memoryStream = new MemoryStream(source);
    }
    return memoryStream;
  }

  /// <summary>
  /// Builds a frame in the layout decodeMsg reads. Payloads over 1024 serialized bytes are
  /// serialized again straight into a gzip stream and flagged with bit 2; encryption, bit 1, is
  /// always applied after compression, so simpleEncrypt must be set.
  /// </summary>
  private static byte[] encodeMsg<T>(int msgid, T msg)
  {
    MemoryStream memoryStream = new MemoryStream();
    Serializer.Serialize<T>((Stream) memoryStream, msg);
    byte[] array1 = memoryStream.ToArray();
    byte num1 = 0;
    if (array1.Length > 1024)
    {
      num1 = (byte) 2;
      ((Stream) memoryStream).Close();
      memoryStream = new MemoryStream();
      GZipOutputStream gzipOutputStream = new GZipOutputStream((Stream) memoryStream);
      Serializer.Serialize<T>((Stream) gzipOutputStream, msg);
      ((Stream) gzipOutputStream).Close();
      array1 = memoryStream.ToArray();
    }
    ((Stream) memoryStream).Close();
    byte num2 = (byte) 1;
    byte[] array2 = instance.simpleEncrypt.encode(array1);
    CArchiveOut cachiveOut = new CArchiveOut();
    // The length counts the 2-byte id, the flag byte and the encoded payload, not itself: a
    // 10-byte payload gives 13, and the whole frame is 17 bytes.
    byte[] bytes1 = BitConverter.GetBytes(array2.Length + 2 + 1);
    System.Array.Reverse((System.Array) bytes1);
    cachiveOut.SetBigString(bytes1);
    byte[] bytes2 = BitConverter.GetBytes((ushort) msgid);
    System.Array.Reverse((System.Array) bytes2);
    cachiveOut.SetBigString(bytes2);
    cachiveOut.SetInt8((int) num1 | (int) num2);
    cachiveOut.SetBigString(array2);
    return cachiveOut.getBytes();
  }

  /// <summary>
  /// Replacing the instance discards handlers, broadcast callbacks and queued replies from the
  /// previous connection. Returns once the attempt has started; the outcome arrives through
  /// callback1 or callback2.
  /// </summary>
  public static bool Connect(Action callback1, Action callback2 = null)
  {
    instance = new TcpConnector();
    return instance.connect(callback1, callback2);
  }

  /// <summary>
  /// Runs on the thread that completes BeginConnect rather than Unity's main thread, so both user
  /// callbacks run there too.
  /// </summary>
  private void ConnectCallback(IAsyncResult ar)
  {
    Debug.Log((object)"ConnectCallback ");
    TcpClient asyncState = (TcpClient) ar.AsyncState;
    try
    {
      if (asyncState.Connected)
      {
        Debug.Log((object)"ConnectCallback suc");
        this.netStream = asyncState.GetStream();
        if (this.m_ConnectSucCallback != null)
          this.m_ConnectSucCallback();
        // The same TcpClient that connect already stored, passed through AsyncState.
        this.client = asyncState;
      }
      else
      {
        Debug.Log((object)"ConnectCallback err");
        if (this.m_ConnectFailedCallback != null)
          this.m_ConnectFailedCallback();
        // After a failed attempt EndConnect may rethrow the connection's SocketException, which
        // the catch below logs.
        asyncState.EndConnect(ar);
        asyncState.Close();
      }
    }
    catch (SocketException ex)
    {
      Debug.Log((object)("ConnectCallback err2: " + (object)ex));
    }
  }

  /// <summary>
  /// GetIpAndType supplies the address string and family used to create the TcpClient. Exceptions
  /// while starting are logged and reported as false; failures of the connection itself reach
  /// ConnectCallback.
  /// </summary>
  private bool connect(Action callback1, Action callback2)
  {
    try
    {
      this.m_ConnectSucCallback = callback1;
      this.m_ConnectFailedCallback = callback2;
      this.resetClassMember();
      Debug.Log((object) ("IP:" + TcpConnector.IP));
      Debug.Log((object) ("Port:" + (object) TcpConnector.Port));
      string IPv4orIPv6 = string.Empty;
      AddressFamily type = AddressFamily.InterNetwork;
      NetworkUtility.GetIpAndType(TcpConnector.IP, TcpConnector.Port.ToString(), out IPv4orIPv6, out type);
      Debug.Log((object) ("newIP:" + IPv4orIPv6));
      Debug.LogError((object) ("new TcpClient " + (object) Time.realtimeSinceStartup));
      if (this.client != null)
      {
        this.client.Close();
        this.client = (TcpClient) null;
      }
      this.client = new TcpClient(type);
      this.client.BeginConnect(IPv4orIPv6, TcpConnector.Port, new AsyncCallback(this.ConnectCallback), (object) this.client);
      TcpConnector.LastSyncSec = Time.realtimeSinceStartup;
      Debug.Log((object) ("msg dict len: " + (object) this.curMsgIDList.Count));
      return true;
    }
    catch (Exception ex)
    {
      Debug.Log((object) ("Connect exception: " + (object) ex));
      return false;
    }
  }

  public static void Disconnect()
  {
    instance.disconnect();
  }

  private void disconnect()
  {
    this.client.Close();
  }

  /// <summary>
  /// Returns false without sending until the key handshake has finished or while the socket is
  /// down. Otherwise it marks the time for CheckConnect, optionally shows the waiting UI, and
  /// records the id in curMsgIDList, except GM commands, whose replies cmdResponse never queues.
  /// </summary>
  public static bool SendMsg<T>(int msgid, T msg, bool isShowWait = true)
  {
    if (instance.simpleEncrypt == null || !instance.client.Connected)
      return false;
    TcpConnector.LastSyncSec = Time.realtimeSinceStartup;
    if (isShowWait)
    {
      UI_Waiting.ShowWaiting(1f);
    }
    Debug.Log((object) ("send: " + (object) msgid));
    instance.send(TcpConnector.encodeMsg<T>(msgid, msg));
    if (msgid != (ushort) TKMsgTypeCL.GMCOMMAND_MSG)
      instance.curMsgIDList.Add(msgid);
    return true;
  }

  /// <summary>
  /// Writes synchronously on the caller's thread; any failure is swallowed and only marks the
  /// player as logged out.
  /// </summary>
  private void send(byte[] buffer)
  {
    try
    {
      this.netStream.Write(buffer, 0, buffer.Length);
    }
    catch (Exception)
    {
      PlayerData.IsLogin = false;
    }
  }

  /// <summary>
  /// Starts one asynchronous read of up to 8192 bytes; repeated calls do nothing until readCallBack
  /// clears isReading.
  /// </summary>
  private void receive(ref byte[] readBuffer)
  {
    if (this.isReading)
      return;
    this.isReading = true;
    try
    {
      this.netStream.BeginRead(readBuffer, 0, 8192, new AsyncCallback(TcpConnector.readCallBack), (object) this);
    }
    catch (Exception)
    {
      PlayerData.IsLogin = false;
    }
  }

  /// <summary>
  /// Completes a read and only records the byte count; the bytes stay in readingBuffer until the
  /// next cmdResponse appends them. An exception leaves readLen at 0, handled like a closed stream.
  /// </summary>
  private static void readCallBack(IAsyncResult ar)
  {
    TcpConnector asyncState = (TcpConnector) ar.AsyncState;
    if (asyncState.client == null)
      return;
    asyncState.readLen = 0;
    try
    {
      asyncState.readLen = asyncState.netStream.EndRead(ar);
    }
    catch (Exception)
    {
    }
    asyncState.isReading = false;
    // A zero-byte read means the peer closed the stream.
    if (asyncState.readLen != 0)
      return;
    asyncState.clientIsClose = true;
  }

  /// <summary>
  /// Dictionary.Add throws if a handler for this id is already registered.
  /// </summary>
  public static void CmdResponseAsyncBroadcast(int msgid, Action<MemoryStream> responseCallback)
  {
    instance.CmdResponseAsyncBroadcastDict.Add(msgid, responseCallback);
  }

  /// <summary>
  /// Loops without end, snapshotting the handler keys on each pass; for every id with queued data,
  /// each raw MemoryStream goes to its handler and the queue is then removed.
  /// </summary>
  private void CmdResponseAsyncBroadcasTheard()
  {
    while (true)
    {
      List<int> intList = new List<int>((IEnumerable<int>) this.CmdResponseAsyncBroadcastDict.Keys);
      for (int index1 = 0; index1 < intList.Count; ++index1)
      {
        lock (instance.readingBuffer)
        {
          if (hasResponse(intList[index1]))
          {
            Debug.Log((object) ("CmdResponseBroadcast: " + (object) intList[index1]));
            for (int index2 = 0; index2 < instance.responseDataDic[(ushort)intList[index1]].Count; ++index2)
              CmdResponseAsyncBroadcastDict[intList[index1]](instance.responseDataDic[(ushort)intList[index1]][index2]);
            instance.responseDataDic.Remove((ushort)intList[index1]);
          }
        }
      }
    }
  }

  /// <summary>
  /// Coroutine that calls every registered Action once per frame and never ends on its own.
  /// </summary>
  public static IEnumerator CmdResponseBroadcastCallback()
  {
    while (true)
    {
      for (int i = 0; i < instance.BroadcastCallbackList.Count; ++i)
        instance.BroadcastCallbackList[i]();
      yield return (object) null;
    }
  }

  public static void AddBroadcastCallback(Action callback)
  {
    instance.BroadcastCallbackList.Add(callback);
  }

  // the response thread adds to responseDataDic under this lock
  private static bool hasResponse(int msgid)
  {
    // lock is re-entrant on one thread, so callers already holding readingBuffer can call this
    // without deadlocking.
    lock (instance.readingBuffer)
      return instance.responseDataDic.ContainsKey((ushort)msgid) && instance.responseDataDic[(ushort) msgid].Count > 0;
  }

  /// <summary>
  /// One-shot poll: does nothing unless replies are queued and the player is logged in, then
  /// delivers every queued reply for the id in order and removes the queue.
  /// </summary>
  public static void CmdResponseBroadcastSingle<T>(int msgid, Action<T> responseCallback)
  {
    if (!hasResponse(msgid) || !PlayerData.IsLogin)
      return;
    lock (instance.readingBuffer)
    {
      Debug.Log((object) ("CmdResponseBroadcast: " + (object) msgid));
      for (int index = 0; index < instance.responseDataDic[(ushort)msgid].Count; ++index)
      {
        T obj = ProtoBuf.Serializer.Deserialize<T>((Stream) instance.responseDataDic[(ushort)msgid][index]);
        responseCallback(obj);
      }
      instance.responseDataDic.Remove((ushort)msgid);
    }
  }

  /// <summary>
  /// Never-ending coroutine: each time replies appear for the id it delivers all of them and
  /// removes the queue.
  /// </summary>
  public static IEnumerator CmdResponseBroadcast<T>(int msgid, Action<T> responseCallback)
  {
    while (true)
    {
      while (!hasResponse(msgid))
        yield return (object) null;
      lock (instance.readingBuffer)
      {
        Debug.Log((object) ("CmdResponseBroadcast: " + (object) msgid));
        for (int i = 0; i < instance.responseDataDic[(ushort)msgid].Count; ++i)
        {
          T rec = ProtoBuf.Serializer.Deserialize<T>((Stream) instance.responseDataDic[(ushort)msgid][i]);
          responseCallback(rec);
        }
        instance.responseDataDic.Remove((ushort)msgid);
      }
    }
  }

  /// <summary>
  /// Waits only for ids recorded by SendMsg and ends at once, without a callback, when none is
  /// pending. Delivers only the oldest reply and removes one matching curMsgIDList entry, so two
  /// sends of one id need two calls.
  /// </summary>
  public static IEnumerator CmdResponse<T>(int msgid, Action<T> responseCallback, bool isShowWait = true)
  {
    if (instance.curMsgIDList.Contains(msgid))
    {
      float lastTime = Time.realtimeSinceStartup;
      while (!hasResponse(msgid))
      {
        if (msgid == TKMsgTypeCL.CS_Get_KejiList)
          Debug.LogError((object) "CmdResponse CS_Get_KejiList");
        yield return (object) null;
      }
      lock (instance.readingBuffer)
      {
        // Rechecked because another consumer may have drained the queue between the wait loop and
        // taking the lock.
        if (hasResponse(msgid))
        {
          for (int i = 0; i < instance.responseDataDic[(ushort)msgid].Count; ++i)
          {
            if (isShowWait)
              UI_Waiting.DestroyWaiting(false);
            T rec = ProtoBuf.Serializer.Deserialize<T>((Stream) instance.responseDataDic[(ushort)msgid][i]);
            responseCallback(rec);
            for (int index = 0; index < instance.curMsgIDList.Count; ++index)
            {
              if (instance.curMsgIDList[index] == msgid)
              {
                instance.curMsgIDList.RemoveAt(index);
                break;
              }
            }
            // Removes only the delivered stream; an emptied list stays in the dictionary, and
            // hasResponse counts it as no response.
            instance.responseDataDic[(ushort)msgid].RemoveAt(i);
            break;
          }
        }
      }
    }
  }

  public static void CmdResponse()
  {
    instance.cmdResponse();
  }

  /// <summary>
  /// Pumps cmdResponse every 30 ms while the thread manager reports a network thread; an exception
  /// ends the loop after logging.
  /// </summary>
  public static void CmdResponseThread()
  {
    try
    {
      while (ThreadManger.tm.GetnetThread() > -1)
      {
        instance.cmdResponse();
        System.Threading.Thread.Sleep(30);
      }
    }
    catch (Exception ex)
    {
      Debug.Log((object) ("CmdResponseThread err: " + (object) ex));
    }
  }

  /// <summary>
  /// Holds the lock for the whole pass, so consumers never see a half-filled queue. Returns early
  /// while disconnected, and then no new read is issued.
  /// </summary>
  private void cmdResponse()
  {
    // The local keeps Exit paired with the object entered even if resetClassMember replaces the
    // field meanwhile.
    byte[] readingBuffer = this.readingBuffer;
    System.Threading.Monitor.Enter((object) readingBuffer);
    try
    {
      if (instance.client == null || !instance.client.Connected)
        return;
      if (this.readLen > 0)
      {
        this.netReceBuf.AddTail(this.readingBuffer, this.readLen);
        this.readLen = 0;
      }
      byte[] bytes = this.netReceBuf.GetBytes();
      MemoryStream inStream = new MemoryStream();
      int len;
      ushort msgid = 0;
      do
      {
        len = 0;
        msgid = 0;
        // At least 5 bytes are needed to try a frame; fewer leave len 0 and end the loop.
        if (bytes.Length > 4)
          len = this.OnRecv(bytes, ref inStream, out msgid);
        // Id 0 means no complete frame was decoded; a frame whose id really is 0 is still removed
        // from the buffer but dropped.
        if ((int) msgid == 0)
        {
          // nothing decoded
        }
        else if (msgid == (ushort) TKMsgTypeCL.CS_SimpleEncrypt)
        {
          // Handshake and GM command replies are never queued; they only clear the pending id.
          if (instance.curMsgIDList.Contains((int)msgid))
            instance.curMsgIDList.Remove((int) msgid);
        }
        else if (msgid == (ushort) TKMsgTypeCL.GMCOMMAND_MSG)
        {
          if (instance.curMsgIDList.Contains((int)msgid))
            instance.curMsgIDList.Remove((int) msgid);
        }
        else if (this.responseDataDic.ContainsKey(msgid))
        {
          this.responseDataDic[msgid].Add(inStream);
        }
        else
        {
          Dictionary<ushort, List<MemoryStream>> responseDataDic = this.responseDataDic;
          ushort index = msgid;
          List<MemoryStream> memoryStreamList = new List<MemoryStream>();
          memoryStreamList.Add(inStream);
          responseDataDic.Add(index, memoryStreamList);
        }
        // len is the whole frame size, length field included, so exactly the consumed bytes are
        // dropped before the next frame is tried.
        if (len > 0)
          this.netReceBuf.RemoveHead(len);
        bytes = this.netReceBuf.GetBytes();
      }
      while (len > 0 && bytes.Length > 0);
      // The next read starts only after the buffered frames have been processed.
      this.receive(ref this.readingBuffer);
    }
    finally
    {
      System.Threading.Monitor.Exit((object) readingBuffer);
    }
  }

  /// <summary>
  /// Returns how many bytes to drop from the buffer's head, 0 when more data is needed, and sets
  /// msgid. Before simpleEncrypt exists the buffer is parsed as the key handshake reply.
  /// </summary>
  private int OnRecv(byte[] buffer, ref MemoryStream stream, out ushort msgid)
  {
    int len = 0;
    if (this.simpleEncrypt == null)
    {
      // 11 bytes is the minimum: 7 skipped leading bytes plus the 4-byte key length.
      if (buffer.Length < 11)
      {
        msgid = (ushort) 0;
        return 0;
      }
      byte[] numArray1 = new byte[buffer.Length - 7];
      for (int index = 7; index < buffer.Length; ++index)
        numArray1[index - 7] = buffer[index];
      CArchiveIn cachiveIn = new CArchiveIn(numArray1);
      byte[] bigString = cachiveIn.GetBigString(4);
      System.Array.Reverse((System.Array) bigString);
      len = BitConverter.ToInt32(bigString, 0);
      // A bad or not yet complete key length returns 0, so cmdResponse waits for more bytes.
      if (len < 0 || len > numArray1.Length - 4)
      {
        len = -4;
        msgid = (ushort) 0;
        return len + 4;
      }
      this.simpleEncrypt = new SimpleEncrypt();
      string str = Encoding.UTF8.GetString(numArray1, 4, len);
      this.simpleEncrypt.Initial(str, "ENCRYPT_KEY_PLACEHOLDER");
      Debug.Log((object) "rece simpleencry success");
      msgid = (ushort) TKMsgTypeCL.CS_SimpleEncrypt;
      // Consumes the entire buffer, including any bytes after the key string.
      return buffer.Length;
    }
    // decodeMsg's len excludes its own 4-byte field, so 4 is added back; an incomplete frame gives
    // -4 + 4 = 0.
    stream = TcpConnector.decodeMsg(buffer, out len, out msgid);
    return len + 4;
  }
}
