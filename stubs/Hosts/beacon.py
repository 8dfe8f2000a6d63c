# Stand-in for an iTach on this machine: it announces itself as an iTach does, with a beacon sent
# to the multicast group and port the iTach finder (ITachFinder) listens on, in the text that
# iTachBeaconMessage parses. Its time-to-live of 0 keeps the beacon on this machine.
# Usage: python3 beacon.py IP MAC COUNT   (COUNT beacons, one each half second)
import socket
import sys
import time

ip, mac, count = sys.argv[1], sys.argv[2], int(sys.argv[3])
beacon = ("AMXB<-UUID=GlobalCache_%s><-SDKClass=Utility><-Make=GlobalCache><-Model=iTach>"
          "<-Revision=1.0.0><-Pkg_Level=1.0><-Config-URL=http://%s><-PCB_PN=0><-Status=Ready>\r" % (mac, ip))
sender = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
sender.setsockopt(socket.IPPROTO_IP, socket.IP_MULTICAST_TTL, 0)
sender.setsockopt(socket.IPPROTO_IP, socket.IP_MULTICAST_LOOP, 1)
for _ in range(count):
    sender.sendto(beacon.encode("ascii"), ("239.255.250.250", 9131))
    time.sleep(0.5)
