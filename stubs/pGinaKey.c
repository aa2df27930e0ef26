/* Stand-in for pGinaKey.dll, the encryption key of the larger program. stubs/build.sh gives
 * each build of it a new random KEY. */
const char EncryptionKey[] = KEY;
