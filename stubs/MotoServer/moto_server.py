# Stands in for the AWS EC2 and CloudWatch endpoints: starts moto's own server (moto_server, already on
# the image) and fills in the two EC2 calls moto 5 leaves unimplemented, MonitorInstances and
# UnmonitorInstances, by switching the instance's detailed monitoring state.
# Usage: python3 moto_server.py -H 127.0.0.1 -p 9120
from moto.core.responses import ActionResult
from moto.ec2.responses.monitoring import Monitoring
from moto.server import main


def _set_monitoring(response, state):
    response.error_on_dryrun()
    monitorings = []
    for instance_id in response._get_param("InstanceIds", []):
        instance = response.ec2_backend.get_instance(instance_id)
        instance.monitoring_state = state
        monitorings.append({"InstanceId": instance.id, "Monitoring": {"State": state}})
    return ActionResult({"InstanceMonitorings": monitorings})


Monitoring.monitor_instances = lambda self: _set_monitoring(self, "enabled")
Monitoring.unmonitor_instances = lambda self: _set_monitoring(self, "disabled")

if __name__ == "__main__":
    main()
