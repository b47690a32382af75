using System;
using System.Runtime.Remoting.Channels;
using System.Text.RegularExpressions;
using Jalderia.Common;
using JalderiaExample;
using Xunit;
using S = Jalderia.Common.JalderiaTaskState;
using C = Jalderia.Common.JalderiaTaskCommand;

public class JalderiaCommonTests
{
    static S Transit(S from, C command)
    {
        S to;
        return JalderiaTaskStateMachine.StateTransit(from, command, out to) ? to : (S)(-1);
    }

    [Fact]
    public void TaskStateMachineWalksATasksLife()
    {
        Assert.Equal(S.Submitted, Transit(S.Created, C.Submit));
        Assert.Equal(S.Running | S.PausePending, Transit(S.Running, C.Pause));
        Assert.Equal(S.Submitted | S.Dequeued | S.Paused, Transit(S.Submitted | S.Paused, C.Run));
        Assert.Equal(S.Finished | S.Canceled, Transit(S.Running | S.CancelPending, C.Commit));
        Assert.Equal(S.Finished | S.Expired, Transit(S.Running | S.Expired, C.Fail));
        Assert.True(JalderiaTaskStateMachine.IsStateValid(S.Running | S.ContinuePending));
        Assert.False(JalderiaTaskStateMachine.IsStateValid(S.Running | S.Finished));
        Assert.False(JalderiaTaskStateMachine.IsStateReachable(S.Submitted | S.Canceled, S.Running));
    }

    [Theory]
    [InlineData(S.Submitted, C.Submit)]
    [InlineData(S.Submitted | S.Canceled, C.Cancel)]
    [InlineData(S.Running | S.Expired, C.Cancel)]
    [InlineData(S.Finished, C.Fail)]
    [InlineData(S.Created, C.Wait)]
    public void TaskStateMachineRefusesIllegalCommands(S from, C command)
    {
        S to;
        Assert.False(JalderiaTaskStateMachine.StateTransit(from, command, out to));
        Assert.Equal(S.Failed, to);
    }

    [Fact]
    public void PolicyMasksComeFromAttributes()
    {
        Assert.Equal(JalderiaComponentFlag.Agent | JalderiaComponentFlag.EsxAgent | JalderiaComponentFlag.MbrBackupAgent,
            JalderiaPolicyInfo.GetPolicyComponentMask(JalderiaPolicyType.Backup));
        Assert.True(JalderiaPolicyInfo.IsRunAlwaysPolicy(JalderiaPolicyType.Notification));
        Assert.False(JalderiaPolicyInfo.IsRunAlwaysPolicy(JalderiaPolicyType.Backup));
        Assert.Equal(JalderiaComponentFlag.Unknown, JalderiaComponentMaskAttribute.GetComponentMask(
            new JalderiaPolicyRuleInfo { type = JalderiaPolicyRuleType.BackupStorage }));
        Assert.Equal(JalderiaComponentFlag.All, JalderiaComponentMaskAttribute.GetComponentMask(
            new JalderiaPolicyRuleInfo { type = JalderiaPolicyRuleType.BackupStorage },
            new JalderiaPolicyRuleInfo { type = JalderiaPolicyRuleType.Schedule }));
        Assert.Equal(new[] { JalderiaPolicyType.Backup, JalderiaPolicyType.ReportAcquisition, JalderiaPolicyType.VmPartitionAlignment },
            JalderiaComponentMaskAttribute.GetComponentPolicies(JalderiaComponentFlag.EsxAgent));
        Assert.Equal(Enum.GetValues(typeof(JalderiaPolicyType)).Length,
            JalderiaPolicyAttribute.GetRulePolicies(JalderiaPolicyRuleType.Schedule).Length);
    }

    [Fact]
    public void FormatMessageWritesTimeTypeProcessAndText()
    {
        string line = JalderiaInfrastructure.FormatMessage(JalderiaEventType.Error, "disk {0} lost", "C:");
        Assert.Matches(new Regex(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3},E,\d+ \d+,""disk C: lost""$"), line);
        Assert.EndsWith(",\"{0} kept\"", JalderiaInfrastructure.FormatMessage(JalderiaEventType.Debug, "{0} kept"));
    }

    [Fact]
    public void ExceptionCarriesItsErrorId()
    {
        Assert.Equal(JalderiaErrorId.StorageNotFound, new JalderiaException(JalderiaErrorId.StorageNotFound).ErrorId);
        JalderiaException e = new JalderiaException("boom");
        Assert.Equal(JalderiaErrorId.GeneralError, e.ErrorId);
        // the error text table (Jalderia.Common.Errors) is not part of this code
        Assert.StartsWith("cannot build error message", e.Message);
    }

    [Fact]
    public void ExceptionKeepsItsErrorIdWhenMarshalled()
    {
        var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        var stream = new System.IO.MemoryStream();
        formatter.Serialize(stream, new JalderiaException(JalderiaErrorId.StorageNotFound));
        stream.Position = 0;
        Assert.Equal(JalderiaErrorId.StorageNotFound, ((JalderiaException)formatter.Deserialize(stream)).ErrorId);
    }

    [Fact]
    public void GetsComponentManagerOverTcpRemoting()
    {
        ExampleComponentManager.Host(9161);
        JalderiaInfrastructure infrastructure = new JalderiaInfrastructure("127.0.0.1", 9161);
        Assert.True(System.Runtime.Remoting.RemotingServices.IsTransparentProxy(infrastructure.ComponentManager));
        Assert.Equal(JalderiaComponentFlag.Directory | JalderiaComponentFlag.TaskManager, infrastructure.ComponentManager.ComponentMask);
        infrastructure.Register2Sponsor((MarshalByRefObject)infrastructure.ComponentManager);
        Assert.Equal("cannot get directory manager", Assert.Throws<ApplicationException>(() => infrastructure.DirectoryManager).Message);
        infrastructure.ClearSponsor();
        foreach (IChannel channel in ChannelServices.RegisteredChannels) ChannelServices.UnregisterChannel(channel);
    }
}
