# Stand-in program: the solver execution controller. Started in a solve's working directory,
# it marks that it started (secStart.log), reads the solver's application and arguments from
# the SEC input (SecInput.txt, entries "$begin 'InputData' / 'Name'<TAB>'Value' / $end"),
# runs the solver there, stops it when the interrupt file (sec.interrupt) appears, and leaves
# its exit code in sec.solverexitcode when it fails.
# When the input names no application (the add-in asked SEC to bootstrap it), the solver is the
# program of the add-in's bootstrap plugin: for 'bootstrap.<name>' in the SelectivePluginList,
# <install root>/<name>/bin/<name>, the install root being AWP_ROOT.
import os
import re
import shlex
import subprocess
import sys
import time


def read_input(path):
    entries = {}
    with open(path, encoding="utf-8") as stream:
        text = stream.read()
    for kind, body in re.findall(r"\$begin '(\w+)'\n(.*?)\n\$end '\1'", text, re.S):
        values = re.findall(r"'((?:[^'\\]|\\.)*)'", body)
        if values:
            entries[(kind, values[0])] = [v.replace("\\'", "'") for v in values[1:]]
    return entries


def bootstrapped_application(plugins):
    root = os.environ.get("AWP_ROOT", "")
    for plugin in plugins:
        kind, _, name = plugin.partition(".")
        if kind == "bootstrap" and name not in ("common", "usage") and root:
            program = os.path.join(root, name, "bin", name)
            if os.path.exists(program):
                return program
    return ""


def main():
    open("secStart.log", "w").close()
    entries = read_input("SecInput.txt")
    application = entries.get(("InputData", "Application"), [""])[0].strip('"')
    arguments = entries.get(("InputData", "Arguments"), [""])[0]
    if not application:
        application = bootstrapped_application(entries.get(("InputData", "SelectivePluginList"), []))
    if not application:
        with open("sec.failure", "w") as failure:
            failure.write("The SEC input names no application to run.\n")
        return 1
    solver = subprocess.Popen([application] + shlex.split(arguments))
    while solver.poll() is None:
        if os.path.exists("sec.interrupt"):
            solver.terminate()
            solver.wait()
            return 0
        time.sleep(0.2)
    code = solver.returncode
    if code != 0:
        with open("sec.solverexitcode", "w") as exit_code:
            exit_code.write("%d\n" % code)
    return code


if __name__ == "__main__":
    sys.exit(main())
