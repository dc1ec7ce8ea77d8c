/*
 * These tests check that ClientCallBack writes a finished operation's result into the static
 * ResultOperationStorage before it signals the AutoResetEvent it was given, and that it passes an
 * incoming event to its first handler and records the arrival time in ServiceClient.AliveRecv.
 * Both ResultOperationStorage and AliveRecv are static, so what one call leaves there can still be
 * seen by the next call and by other tests.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Modes.Common;
using Modes.NetAccess;
using Xunit;

public class ClientCallBackTests
{
    [Fact]
    public void ACompletedOperationIsStoredBeforeTheWaitingCallerIsReleased()
    {
        AutoResetEvent running = new AutoResetEvent(false);
        ClientCallBack callBack = new ClientCallBack((s, e) => { }, (s, e) => { }, running);
        Guid uid = Guid.NewGuid();
        DateTime version = new DateTime(2026, 12, 1);

        callBack.OnCompletedOperation(new ResultOperationSaveOriginal { Completed = true, CompletedMessage = "saved", Statinos = new[] { "ГЭС-12" }, Version = version, Warning = "w", Uid = uid });
        // WaitOne(0) returns at once. It is true only if the callback has already set the event,
        // and on success it resets the AutoResetEvent, so the next check needs a fresh signal.
        Assert.True(running.WaitOne(0));
        Assert.Equal(typeof(ResultOperationSaveOriginal), ResultOperationStorage.RType);
        Assert.Equal(new[] { "ГЭС-12" }, ResultOperationStorage.ResultDataA);
        Assert.Equal(version, ResultOperationStorage.ResultDataB);
        Assert.Equal("w", ResultOperationStorage.ResultDataC);
        Assert.Equal(uid, ResultOperationStorage.ResultDataD);

        // A plain ResultOperation overwrites the type, the flag and the message. It leaves the
        // fields that only ResultOperationSaveOriginal fills, so ResultDataD still holds the uid
        // from the save above.
        callBack.OnCompletedOperation(new ResultOperation { Completed = false, CompletedMessage = "failed" });
        Assert.True(running.WaitOne(0));
        Assert.False(ResultOperationStorage.Completed);
        Assert.Equal("failed", ResultOperationStorage.CompletedMessage);
        Assert.Equal(typeof(ResultOperation), ResultOperationStorage.RType);
        Assert.Equal(uid, ResultOperationStorage.ResultDataD);

        // An operation whose call fails, here for want of a connection, lets the next one run.
        ServiceClient client = new ServiceClient();
        // If a failed call left the next call waiting, the second DelParam would block and
        // Wait(5000) would return false. Running the calls on a task with a time limit turns a
        // hang into a test failure.
        Assert.True(Task.Run(() =>
        {
            Assert.Throws<NullReferenceException>(() => client.DelParam(1));
            Assert.Throws<NullReferenceException>(() => client.DelParam(1));
        }).Wait(5000));
    }

    [Fact]
    public void AnEventIsHandedOnAndCountsAsALivenessPing()
    {
        MEvent received = null;
        ClientCallBack callBack = new ClientCallBack((s, e) => received = e, (s, e) => { }, new AutoResetEvent(false));
        // Resetting AliveRecv to MinValue lets the spin wait see the update. The wait allows for
        // the value being written after OnEvent returns.
        ServiceClient.AliveRecv = DateTime.MinValue;
        MEventMaket maket = new MEventMaket { Id = 7, Date = DateTime.UtcNow };

        callBack.OnEvent(maket);
        Assert.Same(maket, received);
        SpinWait.SpinUntil(() => ServiceClient.AliveRecv != DateTime.MinValue, 5000);
        Assert.NotEqual(DateTime.MinValue, ServiceClient.AliveRecv);
    }
}
