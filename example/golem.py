# A scroll for Tobor: rotten things to the can, gold to the piggy bank,
# then fight the enemy until it is gone, and leave by the exit.
from UnityEngine import Vector3

class golem:
	def __init__(self, g):
		self.g = g
		self.mouth = self.find("scroll")
		self.jobs = [("rotten", "can"), ("gold", "pink")]
		g.Speak("Tobor is awake!")

	def find(self, word):
		for thing in self.g.LookAround():
			if word in thing.description:
				return thing

	# Walks to pos; true once Tobor stands on it (his mouth is one unit above him).
	def at(self, pos):
		self.g.GoToPosition(pos)
		return Vector3.Distance(self.mouth.transform.position - Vector3.up, pos) < 0.01

	def Frame(self):
		if self.jobs:
			item, bin = self.find(self.jobs[0][0]), self.find(self.jobs[0][1])
			if item.transform.parent is None:
				self.g.Speak("Fetching the " + item.name)
				if self.at(item.transform.position):
					self.g.PickUp(item)
			elif self.at(bin.transform.position):
				self.g.Speak("Into the " + bin.name)
				self.g.PutDown()
				bin.DepositItem(item)
				self.jobs.pop(0)
			return
		enemy = self.find("enemy")
		if enemy is not None:
			self.g.Speak("Fight! Enemy health: %d" % enemy.health)
			if self.at(enemy.transform.position - Vector3.forward):
				self.g.Attack()
			return
		exit = self.find("exit")
		if self.at(exit.transform.position):
			self.g.Speak("Bye!")
			exit.Interact()
