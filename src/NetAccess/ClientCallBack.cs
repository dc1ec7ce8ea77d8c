/*
 * Relays duplex service callbacks to the client: events and close notices go to handlers passed to
 * the constructor, liveness pings stamp a receive time, and operation results are copied into
 * static storage. Storing a result ends by signalling the AutoResetEvent, so a thread waiting on
 * it can then read the storage.
 */
using System;
using System.ServiceModel;
using System.Threading;
using Modes.Common;
using Modes.NetAccess.ServiceProxy;


namespace Modes.NetAccess
{
  public static class ResultOperationStorage
  {
    public static bool Completed { get; set; }
    public static string CompletedMessage { get; set; }
    public static object ResultDataA { get; set; }
    public static object ResultDataB { get; set; }
    public static object ResultDataC { get; set; }
    public static object ResultDataD { get; set; }
    public static Type RType { get; set; }
  }

  /// <summary>
  /// UseSynchronizationContext false runs callbacks on service threads rather than a captured
  /// context.
  /// </summary>
  [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
  class ClientCallBack : IServiceModesCallback
  {
    private readonly EventHandler<MEvent> evMEventHndl;
    private readonly EventHandler evCloseHndl;
    private readonly AutoResetEvent flagOperationRunning;

    public ClientCallBack(EventHandler<MEvent> evMEventHndl, EventHandler evCloseHndl, AutoResetEvent flagOperationRunning)
    {
      this.evMEventHndl = evMEventHndl;
      this.evCloseHndl = evCloseHndl;
      this.flagOperationRunning = flagOperationRunning;
    }


    public void OnIsAlive()
    {
      // The timestamp is written on the thread pool, so the callback returns without waiting for
      // it.
      ThreadPool.QueueUserWorkItem(o =>
      {
        ServiceClient.AliveRecv = DateTime.UtcNow;
      });
    }


    public void OnEvent(MEvent _Event)
    {
      OnIsAlive();
      evMEventHndl(null, _Event);
    }


    public void OnClose()
    {
      evCloseHndl(null, null);
    }


    public void OnCompletedOperation(ResultOperation resultOperation)
    {
      ResultOperationStorage.Completed = resultOperation.Completed;
      ResultOperationStorage.CompletedMessage = resultOperation.CompletedMessage;
      ResultOperationStorage.RType = resultOperation.GetType();

      // Only this result type fills ResultDataA–D; for other types they keep values from an
      // earlier result.
      if (resultOperation is ResultOperationSaveOriginal)
      {
        ResultOperationStorage.ResultDataA = ((ResultOperationSaveOriginal)resultOperation).Statinos;
        ResultOperationStorage.ResultDataB = ((ResultOperationSaveOriginal)resultOperation).Version;
        ResultOperationStorage.ResultDataC = ((ResultOperationSaveOriginal)resultOperation).Warning;
        ResultOperationStorage.ResultDataD = ((ResultOperationSaveOriginal)resultOperation).Uid;
      }

      // Signalled last so a waiter sees every stored field.
      flagOperationRunning.Set();
    }
  }
}
