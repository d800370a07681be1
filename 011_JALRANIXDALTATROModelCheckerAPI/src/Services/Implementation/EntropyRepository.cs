/*
 * Keeps a 16-byte random value in a file, by default under the local application data folder,
 * generating it with a cryptographic random generator on first request and returning the same
 * bytes on later calls.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation;

internal class EntropyRepository : IEntropyRepository {
    private readonly string _filePath;

    public EntropyRepository(string filePath = null) {
        _filePath = filePath ?? Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), 
            "RalteTor", 
            "encDetails.dat"
        );
    }

    public byte[] GetEntropy() {
        if (File.Exists(_filePath))
            return File.ReadAllBytes(_filePath);

        var directoryPath = Path.GetDirectoryName(_filePath);
        if (!Directory.Exists(directoryPath)) {
            Directory.CreateDirectory(directoryPath ?? throw new InvalidOperationException());
        }

        // Generated only when the file is absent; an existing file is returned as-is, whatever its
        // length.
        var entropy = CreateRandomEntropy();
        File.WriteAllBytes(_filePath, entropy);
        return entropy;
    }

    private byte[] CreateRandomEntropy() {
        var entropy = new byte[16];
        RandomNumberGenerator.Fill(entropy);
        return entropy;
    }
}
