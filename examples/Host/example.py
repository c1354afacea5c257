# Example journal: registers this journal with the project as a file and looks it up again.
path = "examples/Host/example.py"
reference = RegisterFile(FilePath=path)
print("registered:", reference)
print("found again:", GetRegisteredFile(FilePath=path) == reference)
